/*
 * Forwards any trigger entry to the Feather on this hierarchy's root, where the catch is handled.
 */
using UnityEngine;

public class FeatherTouch : MonoBehaviour
{

	private Feather FeatherSC; 
	
	// Use this for initialization
	void Start ()
	{
		FeatherSC = transform.root.gameObject.GetComponent<Feather>();
	}
	
	void OnTriggerEnter2D ()
	{
		FeatherSC.CatchFeather();
	}

}
