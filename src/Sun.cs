using UnityEngine;

/// <summary>
/// The player's ball. It waits at its start until launched; BounceTrigger on its child relays the
/// contacts here. Holds the flames, the feather and back powers and the bird control fuel.
/// </summary>
public class Sun : MonoBehaviour
{
	public bool alive = true;
	public bool controlled;

	// Control fuel in seconds: one unit per light cube or fragment, spent while controlled.
	public float currentControlTime;
	public float maxControlTime = 5f;

	public Vector2 lastFixedVelocity;
	public Rigidbody2D rb;

	public bool sunPsOn;
	public bool bigFlamePsOn;
	public bool FeatherOn;
	public bool BackOn;
	public bool BackReserveOn;

	public float featherTime = 5f;
	public float backTime = 5f;

	private float featherTimeLeft;
	private float backTimeLeft;
	private bool backButtonShown;

	private ParticleSystem sunPs;
	private ParticleSystem bigFlamePs;

	private GameController gameController;
	private Bird birdLogic;
	private BackButton backButton;

	private Vector3 startPos;
	private Vector3 birdOffset;

	// Last second of fixed steps, for the camera. Filled before Awake so MainCamera.Awake can ask.
	private Vector3[] posSamples = new Vector3[50];
	private Vector3[] velSamples = new Vector3[50];
	private float[] speedSamples = new float[50];
	private int sampleCount;
	private int sampleIndex;

	void Awake ()
	{
		rb = GetComponent<Rigidbody2D> ();
		sunPs = transform.Find ("SunPs").GetComponent<ParticleSystem> ();
		bigFlamePs = transform.Find ("BigFlamePs").GetComponent<ParticleSystem> ();

		gameController = GameObject.Find ("GameController").GetComponent<GameController> ();
		birdLogic = GameObject.Find ("Bird").GetComponent<Bird> ();
		backButton = GameObject.Find ("/Canvas/BackButton").GetComponent<BackButton> ();

		startPos = transform.position;
		birdOffset = birdLogic.transform.position - transform.position;
	}

	void Update ()
	{
		// Held press: one finger lights the flame, two the big flame.
		if (alive && gameController.gameon && !controlled && !gameController.hardPause && Time.timeScale != 0 && Input.GetMouseButton (0)) {
			if (Input.touchCount >= 2) {
				StopFlame ();
				BigFlame ();
			} else {
				StopBigFlame ();
				Flame ();
			}
		} else {
			StopFlame ();
			StopBigFlame ();
		}
	}

	void FixedUpdate ()
	{
		lastFixedVelocity = rb.velocity;
		AddSample ();

		if (controlled) {
			currentControlTime -= Time.fixedDeltaTime;
			if (currentControlTime > 0) {
				birdLogic.SetFuelIndicator (currentControlTime, false);
			} else {
				currentControlTime = 0;
				StopControl ();
			}
		}

		if (FeatherOn) {
			featherTimeLeft -= Time.fixedDeltaTime;
			if (featherTimeLeft <= 0) {
				StopFeather ();
				gameController.soundManager.StopFeather ();
			}
		}

		if (BackOn) {
			backTimeLeft -= Time.fixedDeltaTime;
			if (backTimeLeft <= 0) {
				resetBack ();
			}
		}
	}

	public void Launch ()
	{
		rb.isKinematic = false;
	}

	/// <summary>
	/// Back to the start pose, still and waiting, with flames, control and powers cleared.
	/// </summary>
	public void Reset ()
	{
		transform.position = startPos;
		rb.velocity = new Vector2 (0, 0);
		rb.isKinematic = true;
		lastFixedVelocity = rb.velocity;
		sampleCount = 0;
		sampleIndex = 0;

		StopFlame ();
		StopBigFlame ();

		if (controlled) {
			StopControl ();
		}
		if (currentControlTime > 0) {
			currentControlTime = 0;
			birdLogic.ResetFuelIndicator ();
		}
		gameController.HideControlButton ();

		if (FeatherOn) {
			StopFeather ();
			gameController.soundManager.StopFeather ();
		}
		BackReserveOn = false;
		if (BackOn) {
			resetBack ();
		}
		if (backButtonShown) {
			backButton.DesactivateBackButton ();
			backButtonShown = false;
		}

		birdLogic.SetPos (startPos + birdOffset);
	}

	/// <summary>
	/// The caller has already asked for the reload.
	/// </summary>
	public void Die ()
	{
		alive = false;
		BeforeSceneSwitch ();
		gameController.DecLives ();
		gameController.soundManager.PlayDie ();
	}

	public void BeforeSceneSwitch ()
	{
		StopFlame ();
		StopBigFlame ();
		if (controlled) {
			StopControl ();
		}
	}

	void Flame ()
	{
		if (!sunPsOn) {
			sunPsOn = true;
			sunPs.Play ();
			gameController.soundManager.Playflame ();
		}
	}

	void BigFlame ()
	{
		if (!bigFlamePsOn) {
			bigFlamePsOn = true;
			bigFlamePs.Play ();
			gameController.soundManager.PlayPowerFlame ();
		}
	}

	public void StopFlame ()
	{
		if (sunPsOn) {
			sunPsOn = false;
			sunPs.Stop ();
			gameController.soundManager.Stopflame ();
		}
	}

	public void StopBigFlame ()
	{
		if (bigFlamePsOn) {
			bigFlamePsOn = false;
			bigFlamePs.Stop ();
			gameController.soundManager.StopPowerFlame ();
		}
	}

	// feather power
	public void LightSun ()
	{
		FeatherOn = true;
		featherTimeLeft = featherTime;
		gameController.soundManager.PlayFeather ();
	}

	/// <summary>
	/// Clears the power only; the caller stops the feather sound.
	/// </summary>
	public void StopFeather ()
	{
		FeatherOn = false;
	}

	/// <summary>
	/// A back caught while one runs waits in reserve; BackButton shows it once the running one
	/// ends.
	/// </summary>
	public void BackSun ()
	{
		gameController.soundManager.PlayCatchBack ();
		if (BackOn) {
			BackReserveOn = true;
			return;
		}
		BackOn = true;
		backTimeLeft = backTime;
		gameController.soundManager.PlayActivateBack ();
	}

	public void resetBack ()
	{
		BackOn = false;
		gameController.soundManager.StopActivateBack ();
		if (BackReserveOn) {
			backButton.ActivateBackButton ();
			backButtonShown = true;
		}
	}

	/// <summary>
	/// Bird control on or off (ControlButton, Bird). It starts only with fuel while the game is on.
	/// </summary>
	public void ToggleControlled ()
	{
		if (controlled) {
			gameController.soundManager.PlayPressControl ();
			StopControl ();
		} else if (alive && gameController.gameon && currentControlTime > 0 && Time.timeScale != 0) {
			gameController.soundManager.PlayPressControl ();
			StopFlame ();
			StopBigFlame ();
			controlled = true;
			birdLogic.SetControl (true);
			birdLogic.StartControlAnim ();
			// The back sound waits while the control sound plays.
			if (BackOn) {
				gameController.soundManager.PauseBACK (true);
			}
		}
	}

	void StopControl ()
	{
		controlled = false;
		birdLogic.SetControl (false);
		birdLogic.StopControlAnim ();
		if (BackOn) {
			gameController.soundManager.PauseBACK (false);
		}
		if (currentControlTime <= 0) {
			birdLogic.ResetFuelIndicator ();
			gameController.HideControlButton ();
		}
	}

	/// <summary>
	/// Called before fuel is added: the first fuel ever shows the bird control hint.
	/// </summary>
	public void CheckBirdControlTutorial ()
	{
		Tutorial tutorial = gameController.tutorial;
		if (tutorial != null && tutorial.isEnabled && tutorial.birdControlDone == false) {
			tutorial.ShowControls (false);
			tutorial.birdControlDone = true;
			gameController.SaveTutorialPrefs ();
		}
	}

	public void SunShowControlButton ()
	{
		gameController.ShowControlButton ();
	}

	void AddSample ()
	{
		posSamples [sampleIndex] = transform.position;
		velSamples [sampleIndex] = rb.velocity;
		speedSamples [sampleIndex] = rb.velocity.magnitude;
		sampleIndex = (sampleIndex + 1) % posSamples.Length;
		if (sampleCount < posSamples.Length) {
			sampleCount++;
		}
	}

	public Vector3 GetAvgPos ()
	{
		return Average (posSamples, transform.position);
	}

	public Vector2 GetAvgVel ()
	{
		return Average (velSamples, rb.velocity);
	}

	Vector3 Average (Vector3[] samples, Vector3 none)
	{
		if (sampleCount == 0) {
			return none;
		}
		Vector3 sum = new Vector3 ();
		for (int i = 0; i < sampleCount; i++) {
			sum += samples [i];
		}
		return sum / sampleCount;
	}

	public float GetAvgVelMagnitude ()
	{
		if (sampleCount == 0) {
			return rb.velocity.magnitude;
		}
		float sum = 0;
		for (int i = 0; i < sampleCount; i++) {
			sum += speedSamples [i];
		}
		return sum / sampleCount;
	}

	/// <summary>
	/// A block contact: the block reacts and the bounce counts. A dead sun only plays the dead
	/// bounce.
	/// </summary>
	public void OnCollisionEnter2D_root (Collision2D coll)
	{
		if (!alive) {
			gameController.soundManager.PlayDeadBounce ();
			return;
		}
		IBlock block = coll.transform.root.GetComponent<IBlock> ();
		if (block != null) {
			block.touchMe (coll);
			gameController.IncBlockTouchCount ();
		}
	}

	public void OnCollisionExit2D_root (Collision2D coll)
	{
	}

	public void OnTriggerEnter2D_root (Collider2D coll)
	{
	}

	public void OnTriggerExit2D_root (Collider2D coll)
	{
	}
}
