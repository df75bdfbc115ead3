using UnityEngine;

/// <summary>
/// Forwards the sun's overlap to the GlowingBall on its root object.
/// </summary>
public class GlowingBallTrigger : MonoBehaviour{
    private GlowingBall GlowingBallSC;
    private GameObject sunRef;


    private void Start(){
        GlowingBallSC = transform.root.gameObject.GetComponent<GlowingBall>();
    }

    /// <summary>
    /// Pulls the sun only while the sun's BounceTrigger stays inside.
    /// </summary>
    private void OnTriggerStay2D(Collider2D sun){
        if (sun.gameObject.name == "BounceTrigger") {
            GlowingBallSC.SunHisIn(sun);
        }
    }
}
