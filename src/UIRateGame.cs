/*
 * A panel that pauses the game on Show and refuses to close for closableAfter seconds of real
 * time. After that, Hide unpauses the game, deactivates the panel and clears the controller's
 * focused window. Start fills three Panel texts from localized keys and then hides the object.
 */
using UnityEngine;
using System.Collections;

public class UIRateGame : UIBasic, IUIBasic {
	
	private GameController gc;
	
	private GameObject rateButtonGo;
	private GameObject rateTextGo;
	public float closableAfter = 1f;
	
	private bool blockClose;

	void Awake(){
		gc = GameObject.Find ("GameController").GetComponent<GameController> ();
		rateTextGo = transform.Find ("Panel").gameObject;
		rateButtonGo = transform.Find ("Panel/RateButton").gameObject;
	}


	void LoadTexts(){
		transform.Find ("Panel/TextRate").GetComponent<UnityEngine.UI.Text> ().text = gc.GetText ("rate_1");
		transform.Find ("Panel/RateButton/Text").GetComponent<UnityEngine.UI.Text> ().text = gc.GetText ("rate_2");
		transform.Find ("Panel/Already/Text").GetComponent<UnityEngine.UI.Text> ().text = gc.GetText ("rate_already_1");
	}	
	
	// Use this for initialization
	void Start () {
		LoadTexts ();
		
		gameObject.SetActive (false);
	}
	
	public bool isEnabled(){
		return gameObject.activeSelf;
	}
	
	private void UnblockClose(){
		blockClose = false;
	}
	
	public void Show(){
		gameObject.SetActive (true);
		// Set before DelayClose starts, so a Hide call in the same frame is ignored. The coroutine
		// clears it after the wait.
		blockClose = true;
		StartCoroutine (DelayClose (closableAfter));
		gc.PauseGame (true);
	}
	
	IEnumerator DelayClose(float waitTime){
		yield return new WaitForSecondsRealtime (waitTime);
		UnblockClose ();
	}

	public void Hide(){
		if (blockClose) {
			return;
		}
		
		gc.PauseGame (false);
		gameObject.SetActive (false);
		gc.SetFocusedWindow (null);
	}
}
