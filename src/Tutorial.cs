using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The first level's hints. Each box is a child of this object, found by name; a shown box pauses
/// the game until a tap closes it. Each hint shows once, until the intro starts the tutorial over.
/// </summary>
public class Tutorial : MonoBehaviour
{
	public bool isEnabled;
	public bool canHide;
	public bool birdControlDone;
	public bool powerFlameDone;
	public GameObject currentTextBox;

	// Objects left of this x count as seen (Flag, BlackGhost); it follows the sun.
	public Vector3 positionTrigger;
	public Vector3 triggerOffset = new Vector3(20f, 0f, 0f);

	public float introDelay = 1f;
	public float showDelay = 1f;
	// A box stays up at least this long (real time) before a tap can close it.
	public float hideDelay = 1f;

	private GameController gc;
	private Transform sun;
	private Transform slides;
	private string pending;
	private bool timerEnabled;
	private List<string> shown = new List<string>();

	void Awake ()
	{
		gc = GameObject.Find("GameController").GetComponent<GameController>();
	}

	void Start ()
	{
		sun = GameObject.Find("CircleSun").transform;
	}

	void Update ()
	{
		positionTrigger = sun.position + triggerOffset;
	}

	// The published variant has its own set of boxes, under the child "Client".
	public void SetClient ()
	{
		slides = transform.Find("Client");
	}

	public void Reset ()
	{
		StopAllCoroutines();
		if (currentTextBox != null) {
			currentTextBox.SetActive(false);
		}
		currentTextBox = null;
		pending = null;
		canHide = false;
		timerEnabled = false;
	}

	public void ShowIntro ()
	{
		shown.Clear();
		// Deleting progression removed the tuto keys.
		gc.LoadTutorialPrefs();
		if (isEnabled) {
			StartCoroutine(ShowDelay("Intro", introDelay, true));
		} else {
			gc.OnIntroDone();
		}
	}

	public bool IsTimerEnabled ()
	{
		return timerEnabled;
	}

	public bool IsCurrentShowingSlide ()
	{
		return currentTextBox != null;
	}

	public bool CanShowFirstDeath ()
	{
		return isEnabled && !shown.Contains("FirstDeath") && !IsBusy();
	}

	// The caller does not reload: closing this box does.
	public void ShowFirstDeathDelay ()
	{
		ShowLater("FirstDeath");
	}

	public void ShowFirstGhostDelay ()
	{
		ShowLater("FirstGhost");
	}

	public void ShowFirstLightDelay ()
	{
		ShowLater("FirstLight");
	}

	// GameController asks at each launch (the game's controls); the sun asks in flight at its first
	// fuel (the bird's), and marks that hint done at once: it waits its turn rather than be refused.
	public void ShowControls (bool force)
	{
		if (gc.gameon) {
			ShowLater("BirdControl");
		} else {
			ShowOnce("Controls", force);
		}
	}

	public void ShowCheckpoints (bool force)
	{
		ShowOnce("Checkpoints", force);
	}

	// Flag asks these every frame, lit or not: once a checkpoint is lit they no longer apply.
	public void ShowSeeFlag (bool force)
	{
		if (!shown.Contains("FirstLight")) {
			ShowOnce("SeeFlag", force);
		}
	}

	public void ShowMissed (bool force)
	{
		if (!shown.Contains("FirstLight")) {
			ShowOnce("Missed", force);
		}
	}

	public void ShowPowerFlame (bool force)
	{
		if (!isEnabled || (powerFlameDone && !force)) {
			return;
		}
		if (TryShow("PowerFlame")) {
			powerFlameDone = true;
			gc.SaveTutorialPrefs();
		}
	}

	public void HideBox ()
	{
		if (currentTextBox != null && canHide) {
			Close();
		}
	}

	public void HideBoxForce ()
	{
		StopAllCoroutines();
		timerEnabled = false;
		if (pending != null) {
			string box = pending;
			pending = null;
			AfterClose(box);
		}
		if (currentTextBox != null) {
			Close();
		}
	}

	bool IsBusy ()
	{
		return currentTextBox != null || pending != null;
	}

	// Some callers ask every frame: a refused hint is not counted as shown.
	void ShowOnce (string box, bool force)
	{
		if (!isEnabled || (shown.Contains(box) && !force)) {
			return;
		}
		TryShow(box);
	}

	bool TryShow (string box)
	{
		if (IsBusy() || Time.timeScale == 0 || !gc.isReady) {
			return false;
		}
		Open(box);
		return true;
	}

	void ShowLater (string box)
	{
		if (!isEnabled || shown.Contains(box)) {
			return;
		}
		StartCoroutine(ShowDelay(box, showDelay, false));
	}

	// Waits its turn behind a box that is up or on its way.
	IEnumerator ShowDelay (string box, float delay, bool realtime)
	{
		shown.Add(box);
		while (IsBusy()) {
			yield return null;
		}
		pending = box;
		timerEnabled = true;
		if (realtime) {
			yield return new WaitForSecondsRealtime(delay);
		} else {
			yield return new WaitForSeconds(delay);
		}
		// After a reload, taps only count once the scene is ready again.
		while (Time.timeScale == 0 || !gc.isReady) {
			yield return null;
		}
		pending = null;
		Open(box);
	}

	void Open (string box)
	{
		if (!shown.Contains(box)) {
			shown.Add(box);
		}
		currentTextBox = (slides != null ? slides : transform).Find(box).gameObject;
		currentTextBox.SetActive(true);
		canHide = false;
		gc.PauseGame(true);
		gc.soundManager.PlayTutoShowSlide();
		StartCoroutine(HideTimer());
	}

	IEnumerator HideTimer ()
	{
		timerEnabled = true;
		yield return new WaitForSecondsRealtime(hideDelay);
		timerEnabled = false;
		canHide = true;
	}

	void Close ()
	{
		string box = currentTextBox.name;
		currentTextBox.SetActive(false);
		currentTextBox = null;
		canHide = false;
		gc.PauseGame(false);
		AfterClose(box);
	}

	void AfterClose (string box)
	{
		if (box == "Intro") {
			gc.OnIntroDone();
		} else if (box == "FirstDeath" && gc.isReady) {
			// isReady is false while a reload is already under way.
			gc.reloadScene(0f);
		}
	}
}
