/*
 * A transient message. Show hides the HUD elements and activates the text; after 3 seconds
 * LeanTween fades the text's alpha to 0 over 0.5 seconds and then calls Hide. Hide restores full
 * alpha and the HUD. SetTextKey sets the message from a localized key beforehand.
 */
using UnityEngine;

public class UISimpleMsg : MonoBehaviour {
	
	private GameController gc;
	
	private GameObject rateButtonGo;
	private RectTransform textTr;
	private UnityEngine.UI.Text text;
	
	void Awake(){
		gc = GameObject.Find ("GameController").GetComponent<GameController> ();
		textTr = (RectTransform) transform.GetChild (0);
		text = textTr.gameObject.GetComponent<UnityEngine.UI.Text> ();
	}

	public void SetTextKey(string key){
		text.text = gc.GetText (key);
	}
	
	// Use this for initialization
	void Start () {
		gameObject.SetActive (false);
	}
	
	public bool isEnabled(){
		return gameObject.activeSelf;
	}
	
	public void ShowDelayed(){
		Invoke ("Show", 5);
	}

	public void WaitAndShow(float delay){
		Invoke ("Show", delay);
	}
	
	public void Show(){
		gc.HideHudElements ();
		
		gameObject.SetActive (true);
		LeanTween.alphaText(textTr, 0, 0.5f).setDelay(3).setOnComplete(Hide);
	}
	public void Hide(){
		 // Alpha goes back to 1 so the next Show starts fully visible after the previous fade.
		 Color color = text.color;
        text.color = new Color(color.r, color.g, color.b, 1);
		gameObject.SetActive (false);
		gc.ShowHudElements ();
	}
}
