/*
 * Shows or hides a back button by moving it between its starting local position and an off-screen
 * point at x -2000, and when used it clears the sun's reserved back and calls BackSun.
 */
using UnityEngine;

public class BackButton : MonoBehaviour {

	private GameObject sunRef;
    private Sun sunRefSC;

    private GameObject BackButtonOB;
    private Vector3 Position; 

	// Use this for initialization
	void Start () {

        sunRef = GameObject.Find("CircleSun");
        sunRefSC= sunRef.GetComponent<Sun>();
        BackButtonOB = transform.gameObject;
        Position = BackButtonOB.transform.localPosition; 
        DesactivateBackButton();
    }

    public void ActivateBack(){
        sunRefSC.BackReserveOn = false; 
        sunRefSC.BackSun();
        DesactivateBackButton();
    }


    public void ActivateBackButton(){
        BackButtonOB.transform.localPosition = Position; 
    }

    public void DesactivateBackButton(){
        BackButtonOB.transform.localPosition = new Vector2(-2000, 0);
    }

}
