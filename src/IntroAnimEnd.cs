/*
 * Calls LoadTheGame on the LoadGame found on "OverBlack" when End runs.
 */
using UnityEngine;


public class IntroAnimEnd : MonoBehaviour {

	LoadGame lg;

	void Awake () {
		lg = GameObject.Find("OverBlack").GetComponent<LoadGame>();
	}

	public void End(){
		lg.LoadTheGame();
	}
}
