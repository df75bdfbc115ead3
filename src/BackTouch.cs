using UnityEngine;

public class BackTouch : MonoBehaviour {

	private Back BackSC; 
    private GameObject sunRef;
    private Sun sunRefSC;

	private GameObject audioplayer;
	public AudioManage soundManager;

	// Use this for initialization
	void Start () {

        sunRef = GameObject.Find("CircleSun");
        sunRefSC= sunRef.GetComponent<Sun>();
        // A Back component must be on the root of this hierarchy.
        BackSC = transform.root.gameObject.GetComponent<Back>();
    }
    
	/// <summary>
	/// Any trigger that enters fires this, whatever the other collider is.
	/// </summary>
	void OnTriggerEnter2D()
    {
        

        // enables back in sun
        sunRefSC.BackSun();

        // creates cool effect in current back
        BackSC.CatchBack();
    }
}
