using UnityEngine;

/// <summary>
/// Forwards every overlap to the GlowingBall on its root object.
/// </summary>
public class GlowingBallTrigger : MonoBehaviour{
    private GlowingBall GlowingBallSC;
    private GameObject sunRef;


    private void Start(){
        GlowingBallSC = transform.root.gameObject.GetComponent<GlowingBall>();
    }

    /// <summary>
    /// Fires for any collider that stays inside, not only the sun.
    /// </summary>
    private void OnTriggerStay2D(Collider2D sun){
        GlowingBallSC.SunHisIn(sun);
    }
}
