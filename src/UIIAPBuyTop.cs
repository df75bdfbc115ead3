/*
 * A panel that keeps the game paused while it is visible. Start loads its first child's Text from
 * the key iap_buy_1, Show pauses and activates it, and Hide deactivates it.
 */
using UnityEngine;

public class UIIAPBuyTop : MonoBehaviour, UnityEngine.EventSystems.IPointerDownHandler {
	
	private GameController gc;
	
	private GameObject rateButtonGo;
	private GameObject text;
	
	void Awake(){
		gc = GameObject.Find ("GameController").GetComponent<GameController> ();
	}

	void LoadTexts(){
		transform.GetChild (0).GetComponent<UnityEngine.UI.Text> ().text = gc.GetText ("iap_buy_1");
	}	
	
	// Use this for initialization
	void Start () {
		LoadTexts ();
	}

	public void OnPointerDown (UnityEngine.EventSystems.PointerEventData eventData){
	}

	public bool isEnabled(){
		return gameObject.activeSelf;
	}
	
	public void Show(){
		gc.PauseGame (true);
		gameObject.SetActive (true);
	}
	public void Hide(){
		// Unpauses only if the game is still paused. If something else has already resumed play,
		// that state is left alone.
		if (gc.GameIsPaused ()) {
			gc.PauseGame (false);
		}
		gameObject.SetActive (false);
	}
}
