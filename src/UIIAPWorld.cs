/*
 * A window with five items, IAP1 to IAP5. Each label is built from a localized item text, an
 * optional promo suffix and a price. FixTexts runs on Start and again on every Show, so prices
 * that arrive later appear the next time the window opens. Show adds the window to the
 * controller's window stack while paused and modal, and Hide also asks the controller to check
 * lives. Status checks switch the main text between a restore message and a no-network message,
 * with the life count substituted in.
 */
using UnityEngine;

public class UIIAPWorld : UIDefaultWindow
{

	private GameObject iap1GO;
	private GameObject iap2GO;
	private GameObject iap3GO;
	private GameObject iap4GO;
	private GameObject iap5GO;

    protected UnityEngine.UI.Text text1;
    protected UnityEngine.UI.Text text2;
    protected UnityEngine.UI.Text text3;
    protected UnityEngine.UI.Text text4;
    protected UnityEngine.UI.Text text5;
    protected override void Awake(){
		base.Awake ();
		
		iap1GO = transform.Find("IAP1").gameObject;
		iap2GO = transform.Find("IAP2").gameObject;
		iap3GO = transform.Find("IAP3").gameObject;
		iap4GO = transform.Find("IAP4").gameObject;
		iap5GO = transform.Find("IAP5").gameObject;

		text1 = transform.Find("IAP1/TextIAP1").gameObject.GetComponent<UnityEngine.UI.Text>();
		text2 = transform.Find("IAP2/TextIAP2").gameObject.GetComponent<UnityEngine.UI.Text>();
		text3 = transform.Find("IAP3/TextIAP3").gameObject.GetComponent<UnityEngine.UI.Text>();
		text4 = transform.Find("IAP4/TextIAP4").gameObject.GetComponent<UnityEngine.UI.Text>();
		text5 = transform.Find("IAP5/TextIAP5").gameObject.GetComponent<UnityEngine.UI.Text>();

	}
	
	// Use this for initialization
	void Start ()
	{
		FixTexts ();
	}

	private void FixTexts(){
		text1.text = gameController.GetText("iap_item_1");
		text2.text = gameController.GetText("iap_item_2");
		text3.text = gameController.GetText("iap_item_3");
		text4.text = gameController.GetText("iap_item_4");
		text5.text = gameController.GetText("iap_item_5");
		// The same promo description is appended to all five labels, but only when the bundle code
		// equals .promo1.
		if(gameController.gameClient.GetPromoBundleCode() == ".promo1"){
		 	text1.text += " " + gameController.GetText("iap_promo1_desc1");
		 	text2.text += " " + gameController.GetText("iap_promo1_desc1");
		 	text3.text += " " + gameController.GetText("iap_promo1_desc1");
		 	text4.text += " " + gameController.GetText("iap_promo1_desc1");
		 	text5.text += " " + gameController.GetText("iap_promo1_desc1");
		}
		// If key 1 exists, keys 2 to 5 are read too; otherwise fixed fallback prices are appended.
		// For example, item 5 shows its label followed directly, with no space, by USD $5.
		if(gameController.pricesStr.ContainsKey("1")){
			text1.text += gameController.pricesStr["1"];
	        text2.text += gameController.pricesStr["2"];
	        text3.text += gameController.pricesStr["3"];
	        text4.text += gameController.pricesStr["4"];
	        text5.text += gameController.pricesStr["5"];
		}else{
			text1.text += "USD $1";
	        text2.text += "USD $2";
	        text3.text += "USD $2";
	        text4.text += "USD $2";
	        text5.text += "USD $5";
		}
	}

	public override void Hide(){
		base.Hide ();
		gameController.CheckLives ();
	}

	public void SetLoading(){ //Call This on status monitoring with status Loading
		sbyte lives = 1;
		string text = gameController.GetText ("ads_life_restore_no_net");
		// Replaces every character 3 in the localized text with the lives count, so any 3 in the
		// message becomes 1.
		text = text.Replace ("3", lives.ToString ());
		mainText.text = text;
		base.SetLoading ();
	}
	public void SetReady(){ //Call this on status monitoring with status Ready
		sbyte lives = 1;
		string text = gameController.GetText ("ads_life_restore");
		text = text.Replace ("3", lives.ToString ());
		mainText.text = text;
		base.SetReady ();
	}

	void CheckStatus(){
		bool isReady = OnStatusChangeCallback ();
		
		if (isReady){
			SetReady();
		}else{
			SetLoading();
		}
	}

	public void Show(){
		FixTexts ();
		gameObject.SetActive(true);
		gameController.PauseGame (true);
		gameController.SetModal (true);
		gameController.windowStack.Add (this);
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
