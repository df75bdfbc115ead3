/*
 * A yes/no prompt window. Every refresh interval of unscaled time it asks OnStatusChangeCallback
 * whether it is ready, then swaps between a ready layout (No button, yes/no text) and a loading
 * layout (OnlyNo button, no-network text), on top of the Loading/Yes toggling the base window
 * does.
 */
using UnityEngine;

public delegate bool StatusCallback();

public class UIAdsYesNo : UIDefaultWindow{
	
	
	protected GameObject onlyNoGO;
	protected GameObject noGO;
	
	/// <summary>
	/// Needs children named OnlyNo and No. OnlyNo starts hidden until the first status check picks
	/// a layout.
	/// </summary>
	protected void Awake(){
		onlyNoGO = transform.Find("OnlyNo").gameObject;
		noGO = transform.Find("No").gameObject;
		base.Awake();
		onlyNoGO.SetActive(false);
	}

	public void SetLoading(){
		onlyNoGO.SetActive(true);
		noGO.SetActive(false);
		mainText.text = gameController.GetText ("ads_checkpoint_no_net");
		base.SetLoading ();
	}
	public void SetReady(){
		onlyNoGO.SetActive(false);
		noGO.SetActive(true);
		mainText.text = gameController.GetText ("ads_checkpoint_yes_no");
		base.SetReady ();
	}
	

	
	protected override void CheckStatus(){

		bool isReady = OnStatusChangeCallback ();
		
		if (isReady){
			SetReady();
		}else{
			SetLoading();
		}
	}
	
    void Update(){
		refreshTimeCurrent -= Time.unscaledDeltaTime;
		
		if (refreshTimeCurrent <= 0) {
			refreshTimeCurrent = refreshTimeStart;
			CheckStatus();
		}
	}
}
