/*
 * Bird follows the sun each frame, easing toward it and flipping to face it. While the mouse is
 * held during play, it draws a two-point line from itself to the sun. SetControl turns the trail
 * particles and control sounds on or off, and clicking the bird asks the sun to toggle control.
 * SetFuelIndicator drives the Fuel component on the BirdFuel object, which SetPos moves together
 * with the bird.
 */
using UnityEngine;

public class Bird : MonoBehaviour
{
	private Sun sunRef; 

	private float disty, distx; 

	// draw the line when shooting
	public LineRenderer lineRenderer;

	public string MySortingLayer;
	public int MySortingOrderInLayer;

	//The color of the line when the player holds down the left mouse button.
	public Color c1;
	public Color c2;
	public Color c3;
	public Color c4;

	private bool Fliped = false;
	private bool BirCall = false;

	private Animator animator;

	// trail of bird :)
	public ParticleSystem trailPs;
	private GameObject trail; 
	//Sound things
	private GameObject audioplayer;
	private AudioManage soundmanager;

	private GameController gameController; 

	public Tutorial tutorial; 

	public bool controlPsOn = false; 


	private GameObject birdFuel; 
	private Fuel fuelLogic; 

	private Vector3 trailDirection;

	private int lastFuelRounded; 


	void Start ()
	{

		audioplayer = GameObject.Find("AudioPlayer");
		soundmanager = (AudioManage)audioplayer.GetComponent(typeof(AudioManage));

	    gameController = GameObject.Find("GameController").GetComponent<GameController>();
	    tutorial = GameObject.Find("tutorial").GetComponent<Tutorial>();

		sunRef = GameObject.Find ("CircleSun").GetComponent<Sun>(); 
		lineRenderer = GetComponent<LineRenderer>();

		lineRenderer.sortingLayerName= MySortingLayer;
		lineRenderer.sortingOrder = MySortingOrderInLayer;


		trail = transform.Find("BirdTrail").gameObject;
	    trailPs = trail.GetComponent<ParticleSystem>();

		animator = GetComponent<Animator> ();

		// birdFuel is found in Awake, which runs before Start, so it is already set when its Fuel
		// component is read here.
		fuelLogic = birdFuel.GetComponent<Fuel>();

	    Reset();
	}

	void Awake()
    {
        birdFuel = GameObject.Find("BirdFuel");
    }

    public void Reset()
	{
		trailPs.Stop();
		controlPsOn = false; 
	}

	public void SetPos(Vector3 newPos)
	{
		transform.position = newPos;
		birdFuel.transform.position = newPos;
	}

	public void SetControl(bool on)
	{
		// Acts only on a change of controlPsOn, so repeated calls with the same value do not
		// replay the start or stop sounds.
		if (on)
        {
			if (controlPsOn == false) {
                trailPs.Play();
                controlPsOn = true;

				soundmanager.PlayControlStart();
				soundmanager.PlayControl();

				if (BirCall == true)
                {
					soundmanager.StopBirdCall();
                }
			}

		}
		else
        {
			if (controlPsOn == true) {
                SetLineOff();
                trailPs.Stop();
                controlPsOn = false;

				soundmanager.PlayControlStop();
				soundmanager.StopControl();
			}
		}
	}


	public void StartControlAnim()
	{
		animator.SetBool("ControlAnimSwitch", true);
	}

	public void StopControlAnim()
	{
		animator.SetBool("ControlAnimSwitch", false);
	}


	private void OnMouseDown()
    {
	    sunRef.ToggleControlled();
    }


    public void ResetFuelIndicator()
    {
        SetFuelIndicator(0, false);
        fuelLogic.DisableAll();
    }

	// magnificent fuel indicator
    public void SetFuelIndicator(float time, bool withAnim)
    {

        // Whole units are rounded up and the fraction is shown separately: a time of 2.3 sets 3
        // units and an in-between position of 0.3.
        int timeRounded = Mathf.CeilToInt(time);

        // code for values +-1
        if (timeRounded != lastFuelRounded)
        {
            // SetUnits is called only when the rounded value differs from the one stored on the
            // previous call.
            fuelLogic.SetUnits(timeRounded);
        }

        fuelLogic.SetInbetweenPos(time % 1);

        lastFuelRounded = timeRounded;


        if (withAnim)
        {
            animator.Play("BirdGlow", 1, 0f);
        }
    }

    // Update is called once per frame
    private void Update()
    {
        if (controlPsOn == true)
        {
        }
    }

    private void LateUpdate()
    {
	    // Following is skipped while the game is paused with timeScale 0.
	    if (Time.timeScale != 0)
	    {

		    var sunPos = sunRef.transform.localPosition; 

		    if (transform.localPosition.y != sunPos.y) {

			    // Each frame closes one fiftieth of the vertical gap, so a bird 10 units below the
			    // sun moves up 0.2.
			    disty = (transform.localPosition.y - sunPos.y) / 50; // accelerator. Real match.		
			    transform.localPosition = new Vector2 (transform.localPosition.x, transform.localPosition.y -(disty) );	
		    }

		    // Horizontal following starts only when the bird is at least 4 units from the sun, and
		    // each frame it closes one hundredth of the gap, so the bird can rest anywhere within
		    // 4 units.
		    if (Mathf.Abs(transform.localPosition.x - sunPos.x) >= 4f) {

			    distx = (transform.localPosition.x - sunRef.transform.localPosition.x)/100; // accelerator. Real match.
			    transform.localPosition = new Vector2 (transform.localPosition.x - distx, transform.localPosition.y);

		    }

		    if (transform.localPosition.x > sunRef.transform.localPosition.x) {
			    // Fliped records the facing side, so the x scale is negated once when the bird
			    // crosses the sun rather than every frame.
			    if (Fliped == false) {
				    Fliped = true;
				    float TempScale = transform.localScale.x * -1; 
				    transform.localScale= new Vector3 (TempScale, transform.localScale.y, 1);
			    }

		    } else {
			    if (Fliped == true) {
				    Fliped = false;
				    float TempScale = transform.localScale.x * -1; 
				    transform.localScale= new Vector3 (TempScale, transform.localScale.y, 1);
			    }
		    }
	    }

        if (Input.GetMouseButton(0) && gameController.gameon == true)
        {
			Line ();
        }
        else
        {
			// Releasing the mouse or ending the game hides the line and stops a bird call started
			// by Line.
			SetLineOff();
			if (BirCall == true) {
				soundmanager.StopBirdCall();
				BirCall = false;
			}

        }
    }


	public void SetLineOff()
	{
		lineRenderer.SetVertexCount(0);
	}

	public void Line()
	{
		if (sunRef.alive == true && Time.timeScale != 0 && tutorial.IsTimerEnabled () == false) {
			if (BirCall == false && controlPsOn == false)
            {
				soundmanager.PlayBirdCall();
				BirCall = true;
            }
			// While the sun is controlled only the colours change; the vertex count is left as it
			// was.
			if (sunRef.controlled == true) {
				lineRenderer.SetColors(c2, c2);
			} else {
					lineRenderer.SetColors(c1, c2);
					lineRenderer.SetVertexCount(2);

					var sunPos = sunRef.transform.localPosition; 
					Vector3 birdPos = transform.localPosition;

					if (Fliped == false) {
						// The line starts 1.4 units to one side of the bird, to the right when not
						// flipped and to the left when flipped, and ends at the sun's local
						// position.
						birdPos.x = birdPos.x + 1.4f;
						lineRenderer.SetPosition(0, birdPos); 
						lineRenderer.SetPosition(1, sunPos);
					}  else {
						birdPos.x = birdPos.x - 1.4f;
						lineRenderer.SetPosition(0, birdPos); 
						lineRenderer.SetPosition(1, sunPos);
					}
			}
		} else {
			lineRenderer.SetVertexCount(0);
		}
	}
}
