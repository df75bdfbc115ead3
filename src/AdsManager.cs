/*
 * Drives rewarded video ads for two placement tags, "Checkpoint" and "Add_sun", when the game
 * client enables them. Start initialises the Heyzap SDK and installs one listener that turns ad
 * state strings into the public callbacks and into the showInQueue and showRequested flags. It
 * then fetches both tags. Update counts down a refresh timer that refetches missing tags and
 * retries a show left queued by a failed display. Show records the tag and displays it unless a
 * retry is already queued.
 */
using UnityEngine;
using System.Collections;
using Heyzap;

public class AdsManager : MonoBehaviour {
	public string adsHeyZapPublisherId;
	float refreshTimeStart=5.0f;
	float refreshTimeCurrent;

	public Callback OnCompleteCallback;
	public Callback OnShowFailedCallback;
	public Callback OnAudioStartedCallback;
	public Callback OnAudioFinishedCallback;

	string lastState=null;

	/// <summary>
	/// Multiplier on the refresh period. Each refresh that finds a tag missing adds 0.01, and Start
	/// and ShowVideo reset it to 1.
	/// </summary>
	float retryCount=1;

	GameClient gameClient;

	void Awake(){
		gameClient= GetComponent<Persistent>().gameClient;
		refreshTimeCurrent=refreshTimeStart;
	}
	// Use this for initialization
	void Start () {
		if(!gameClient.GetAdsEnabledLives()){
			return;
		}
		retryCount=1;
		HeyzapAds.Start(gameClient.GetAdsPublisherId(), HeyzapAds.FLAG_NO_OPTIONS);
		HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag){
			if (adTag == null) { adTag = "<notag>"; }
			if (adState == null) { adState = "<nostate>"; }
			print("listener got state: " + adState + ", tag: " + adTag);
			if (adState.Equals("incentivized_result_complete"))
			{
				// The user successfully watched the whole ad.
				showRequested=false;
				if(OnCompleteCallback!=null){
					OnCompleteCallback();
				}
				// Cleared after firing so a reward callback runs for one completed ad only. Both
				// tags are then refetched for the next show.
				OnCompleteCallback=null;
				Fetch("Checkpoint");
				Fetch("Add_sun");
			}
			else if (adState.Equals("incentivized_result_incomplete"))
			{
				// The user didn't finish the video and shouldn't be rewarded.
				showRequested=false;
			}
			else if (adState.Equals ("show")) {
				showInQueue=false;
			}
			else if(adState.Equals("failed")){
				showRequested=false;
				// Marks the show for a retry: OnRefresh calls ShowVideo again on each tick until a
				// "show" state clears this flag.
				showInQueue=true;
				if(OnShowFailedCallback!=null){
					OnShowFailedCallback();
				}
			}
			else if(adState.Equals("audio_starting")){
				if(OnAudioStartedCallback!=null){
					OnAudioStartedCallback();
				}
			}
			else if(adState.Equals("audio_finished")){
				if(OnAudioFinishedCallback!=null){
					OnAudioFinishedCallback();
				}
			}
			else if(adState.Equals("available")){
			}

			lastState=adState;


		};

		HZIncentivizedAd.SetDisplayListener(listener);
		Fetch("Checkpoint");
		Fetch("Add_sun");

	}
	bool showInQueue;
	bool showRequested;
	public bool IsAvailable(){
		// Reports availability of "Checkpoint" only, whatever tag Show uses. While a show request
		// is pending it stays true, so callers keep offering the ad.
		if((HZIncentivizedAd.IsAvailable("Checkpoint") && showInQueue==false)|| showRequested==true){
			return true;
		}
		return false;
	}
	IEnumerator ShowRequestTimeout(){
		// Real time is used, so a paused or slowed timeScale doesn't stretch the 8 s window during
		// which ShowVideo refuses further shows.
		yield return new WaitForSecondsRealtime(8.0f);
			showRequested=false;
	}
	void ShowVideo(){
		retryCount=1;
		if (HZIncentivizedAd.IsAvailable(lastTag) && showRequested==false) {
			
			if (showRequested==true) {
				print ("SHOW ALREADY REQUESTED!!!");
				return;
			}
			showRequested=true;
			StartCoroutine(ShowRequestTimeout());
			HZIncentivizedShowOptions showOptions = new HZIncentivizedShowOptions();
			showOptions.Tag = lastTag;
			HZIncentivizedAd.ShowWithOptions (showOptions);
		} else {
			// No ads are currently available.
		}
	}
	string lastTag;
	public void Show(string lt){
		if(!gameClient.GetAdsEnabledLives()){
			return;
		}
		lastTag=lt;

		if (showInQueue == false) {
			ShowVideo ();
		}
	}

	public void UnqueueVideo(){
		showInQueue=false;
	}
	// Update is called once per frame
	void Update () {
		refreshTimeCurrent -= Time.unscaledDeltaTime;
		if(refreshTimeCurrent<=0){
			// The period grows with retryCount, which is read before OnRefresh raises it. With
			// both tags missing, the first interval is 5 s, retryCount becomes 1.02, and the next
			// interval is 5.1 s.
			refreshTimeCurrent=refreshTimeStart*retryCount;
			OnRefresh ();
		}
	}
	void OnRefresh(){
		if (!HZIncentivizedAd.IsAvailable ("Checkpoint")) {
			retryCount+=0.01f;
			Fetch ("Checkpoint");
		}
		if (!HZIncentivizedAd.IsAvailable ("Add_sun")) {
			retryCount+=.01f;
			Fetch ("Add_sun");
		}
		if(showInQueue==true){
			ShowVideo ();
		}
	}
	void Fetch(string tag){
		HZIncentivizedAd.Fetch (tag);
	}
	public bool IsConnected(){
		if (HZIncentivizedAd.IsAvailable ("Add_sun")) {
			return true;
		}
		return false;

	}
}
