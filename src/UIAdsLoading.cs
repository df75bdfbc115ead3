using UnityEngine;

public class UIAdsLoading : UIDefaultWindow {

	protected override void CheckStatus(){ //No status to poll: the video is loading
		SetLoading ();
	}
}
