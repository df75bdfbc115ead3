/*
 * Forwards end and showEnd to the GameController located by name in Awake, which handles the
 * back-pause display.
 */
using UnityEngine;

public class BackPause : MonoBehaviour {

	private GameController gc;
	public	float timeScale = 1;

	// Use this for initialization
	void Awake () {
		gc = GameObject.Find("GameController").GetComponent<GameController>(); 
	}

	public void end(){
		gc.OnHideBackPause ();
	}

	public void showEnd(){
		gc.OnShowBackPauseEnd ();
	}
		
}
