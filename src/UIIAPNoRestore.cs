/*
 * A self-dismissing notice. Start fills its first child's Text from the key iap_norestore_1 and
 * hides the object; Show displays it and uses Invoke to schedule Hide 5 seconds later.
 */
using UnityEngine;

public class UIIAPNoRestore : MonoBehaviour {
	
	private GameController gc;
	
	private GameObject rateButtonGo;
	private GameObject text;
	
	void Awake(){
		gc = GameObject.Find ("GameController").GetComponent<GameController> ();
	}

	void LoadTexts(){
		transform.GetChild (0).GetComponent<UnityEngine.UI.Text> ().text = gc.GetText ("iap_norestore_1");
	}	
	
	// Use this for initialization
	void Start () {
		LoadTexts ();
		
		gameObject.SetActive (false);
	}
	
	public bool isEnabled(){
		return gameObject.activeSelf;
	}
	
	public void Show(){
		gameObject.SetActive (true);
		Invoke ("Hide", 5);
	}
	public void Hide(){
		gameObject.SetActive (false);
	}
}
