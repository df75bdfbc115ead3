/*
 * Sets the window's main text to one of two localized messages, then lets the base window finish
 * its own step.
 */
using UnityEngine;

public class UIAdsNoChoice : UIDefaultWindow {

	protected override void SetLoading(){ //No video ready
		mainText.text = LivesText ("ads_life_restore_no_net");
		base.SetLoading ();
	}
	protected override void SetReady(){ //Video ready: Yes shows it
		mainText.text = LivesText ("ads_life_restore");
		base.SetReady ();
	}

	private string LivesText(string key){
		sbyte lives = 1;
		// Every "3" in the message becomes "1".
		return gameController.GetText (key).Replace ("3", lives.ToString ());
	}
}
