/*
 * Manages two child panels, PanelMenu and PanelPopup, and tracks the one shown last in
 * currentWindow. Showing either one pauses the game and, through the DelayClose coroutine, blocks
 * closing for closableAfter real-time seconds. After that, Hide deactivates the tracked panel and
 * unpauses. Start loads the popup texts and hides both panels.
 */
using UnityEngine;
using System.Collections;

public class UIIAPLevels : UIBasic, IUIBasic {
	
	private GameController gc;
	
	private GameObject menuGO;
	private GameObject popupGO;
	public float closableAfter = 1f;
	
	private GameObject currentWindow;
	
	private bool blockClose;
	
	void Awake(){
		gc = GameObject.Find ("GameController").GetComponent<GameController> ();
		menuGO = transform.Find ("PanelMenu").gameObject;
		popupGO = transform.Find ("PanelPopup").gameObject;
		
	}

	void LoadTexts(){
		popupGO.transform.GetChild (0).GetComponent<UnityEngine.UI.Text> ().text = gc.GetText ("iap_all_1");
		popupGO.transform.GetChild (1).GetChild (0).GetComponent<UnityEngine.UI.Text> ().text = gc.GetText ("iap_all_2");
	}
	
	// Use this for initialization
	void Start () {
		LoadTexts ();
		popupGO.SetActive (false);
		menuGO.SetActive (false);

	}
	
	public void Hide(){
		// Does nothing if no panel is tracked or the close delay has not passed. Early taps are
		// ignored and the game stays paused.
		if ((currentWindow == null) || blockClose) {
			return;
		}
		
		currentWindow.SetActive (false);
		currentWindow = null;
		gc.PauseGame (false);
	}
	
	IEnumerator DelayClose(float waitTime){
		// Realtime wait, so it is unaffected by Time.timeScale.
		yield return new WaitForSecondsRealtime (waitTime);
		UnblockClose ();
	}
	
	public bool isEnabled(){
		return gameObject.activeSelf;
	}
	
	public void ShowMenu(){
		menuGO.SetActive (true);
		blockClose = true;
		StartCoroutine(DelayClose (closableAfter));
		gc.PauseGame (true);
		currentWindow = menuGO;
	}
	
	private void UnblockClose(){
		blockClose = false;
	}
	
	public void Show(){
	}
	public void ShowPopup(){
		blockClose = true;
		StartCoroutine(DelayClose (closableAfter));
		gc.PauseGame (true);
		popupGO.SetActive (true);
		currentWindow = popupGO;
	}
}
