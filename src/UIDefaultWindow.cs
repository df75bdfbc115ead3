/*
 * Base popup window. On Awake it caches the GameController and the Text, Loading and Yes children.
 * After that, every refreshTimeStart seconds of unscaled time it asks OnStatusChangeCallback
 * whether it is ready and toggles the Loading object against the Yes button. Show pauses the game,
 * marks it modal and pushes the window onto gameController.windowStack; Hide and ConfirmAndHide
 * unpause and clear the modal flag. Subclasses change texts or layout through CheckStatus,
 * SetLoading, SetReady or Hide.
 */
using UnityEngine;
using UnityEngine.UI;

public delegate void Callback();
public delegate void VideoCallback(string tag);

public class UIDefaultWindow : MonoBehaviour
{

	/// <summary>
	/// Status-poll countdown. refreshTimeCurrent is reset to refreshTimeStart (1 second) each time
	/// it reaches zero.
	/// </summary>
	protected float refreshTimeStart = 1f, refreshTimeCurrent;
	protected GameController gameController;
	
	protected Text mainText;
	protected bool isModal = true; //Window with screen lock when shown;

	public Callback OnCloseCallback;
	public VideoCallback OnConfirmCallback;
	public StatusCallback OnStatusChangeCallback;
	protected GameObject loadingGO;
	protected GameObject confirmGO;
	
	protected virtual void Awake(){
		gameController = GameObject.Find ("GameController").GetComponent<GameController> ();
		mainText = transform.Find("Text").GetComponent<UnityEngine.UI.Text>();
		loadingGO = transform.Find ("Loading").gameObject;
		confirmGO = transform.Find ("Yes").gameObject;
		loadingGO.SetActive (false);
		refreshTimeCurrent = refreshTimeStart;
	}

	public void SetMainText(string label){
		mainText.text = gameController.GetText (label);
	}


	protected virtual void SetLoading(){ //Call This on status monitoring with status Loading
		loadingGO.SetActive (true);
		if (confirmGO != null) {
			confirmGO.SetActive (false);
		}
	}

	protected virtual void SetReady(){ //Call this on status monitoring with status Ready
		loadingGO.SetActive (false);
		if (confirmGO != null) {
			confirmGO.SetActive (true);
		}
	}

	public void SetModal(bool enabled){
		isModal = enabled;
	}

	public bool IsModal(){
		return isModal;
	}
	
	protected virtual void Start(){
		// OnStatusChangeCallback must be assigned before Start, because CheckStatus invokes it
		// right away.
		CheckStatus ();
	}
	
	public void ShowDelayed(){
		Invoke ("Show", 0.5f);
	}
	public void Show(){ //Shows and Pause Script
		gameObject.SetActive(true);
		gameController.PauseGame (true);
		gameController.SetModal (true);
		gameController.windowStack.Add (this);
	}
	public virtual void Hide(){ //Hides and unpauses Game
		if (gameObject.activeSelf) {
			gameController.PauseGame (false);
			gameController.SetModal (false);
			gameObject.SetActive (false);
		}
	}

	public void ConfirmAndHide(){//OK Button Only
		if (gameObject.activeSelf) {
			gameController.SetModal (false);
			gameController.PauseGame (false);
			// OnCloseCallback must be set. It runs before the window is deactivated.
			OnCloseCallback ();
			gameObject.SetActive (false);
		}
	}

	public void Confirm(string tag){
		OnConfirmCallback (tag);
	}
	
	protected virtual void CheckStatus(){
		bool isReady = OnStatusChangeCallback ();
		
		if (isReady){
			SetReady();
		}else{
			SetLoading();
		}
	}

	// Update is called once per frame
	protected virtual void Update () {
		// Unscaled time keeps the countdown independent of Time.timeScale.
		refreshTimeCurrent -= Time.unscaledDeltaTime;

		if (refreshTimeCurrent <= 0) {
			refreshTimeCurrent = refreshTimeStart;
			CheckStatus();
		}
	}
}
