/*
 * Sets up a floating face block from the child objects under Main and reacts when the player
 * touches it. Awake caches the head, glow, mouth, particle system and zone sprite, and Initialize
 * resets them, scales the body and starts the idle animation at a random point. SetPos places the
 * body on the floor and takes the head's upper and lower limits from the zone sprite, and the
 * direction and speed helpers compare against those limits. The first touch on the head lights the
 * face, flips the mouth, turns the particles white and switches to the glow animation, and it
 * stays lit until Initialize runs again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlyingFace: BlockBase, IBlock {

	GameObject goMain;
	public Transform MainTransform;
	
	public Vector3 position;
	
	private GameObject Head;
	private GameObject leftEye;
	private GameObject rightEye;
	private GameObject EyeLight1;
	private GameObject EyeLight2;
	private GameObject Glow;
	
	private GameObject leftEyeCenter;
	private GameObject Mouth;
	private GameObject rightEyeCenter;
	
	private Transform ThirdEyeTop;
	private GameObject ThirdEyeTopGlow;
	private SpriteRenderer ThirdEyeTopSR;
	
	private Animator animator;
	private SpriteRenderer srZone;
	private SpriteRenderer srHead;
	private ParticleSystem ps;
	private Transform childSwitch;
	
	void Awake ()
	{
		SetBasics ();
		// Every child lookup uses a fixed path, so renaming or moving a child under Main makes
		// Find return null and the next call throws.
		goMain = this.transform.Find ("Main").gameObject;
		
		MainTransform = goMain.transform;
		
		selfColl = goMain.GetComponent<Collider2D> ();
		
		childSwitch = this.transform.Find ("Main/CircleNEW512");
		
		animator = this.GetComponent<Animator> ();
		
		Head = transform.Find ("Main/CircleNEW512").gameObject;
		ThirdEyeTop = this.transform.Find ("Main/CircleNEW512/ThirdEyeTop");
		
		ps = this.transform.Find ("Main/CircleNEW512/Particle System").GetComponent<ParticleSystem> ();
		
		ThirdEyeTopSR = ThirdEyeTop.GetComponent<SpriteRenderer> ();
		
		ThirdEyeTopGlow = this.transform.Find ("Main/CircleNEW512/ThirdEyeTop/Glow").gameObject;
		
		Glow = this.transform.Find ("Main/CircleNEW512/Glow").gameObject;
		
		Mouth = this.transform.Find ("Main/CircleNEW512/Mouth").gameObject;
		
		GameObject Zone = this.transform.Find ("Main/256Gradient").gameObject;
		
		srZone = Zone.GetComponent<SpriteRenderer> ();
		srHead = Head.GetComponent<SpriteRenderer> ();

        // The field initializer sets mass before Awake runs, so this is 0.98 × 0.8 = 0.784 of
        // upward speed removed per second in FixSpeed.
        gravityForce = 0.98f * mass;
    }
	
	public void Initialize (float width, float height, int blockState)
	{
		LoadComponents ();
		
		goMain.transform.localScale = new Vector2 (width, height);
		
		// This keeps the head round inside a stretched body: with width 2, height 1 and head x
		// scale 0.5, the head's local y becomes 1.0, and under the parent's (2, 1) scale that
		// gives (1.0, 1.0) in the world.
		Head.transform.localScale = new Vector2 (Head.transform.localScale.x, (Head.transform.localScale.x * (width / height)));
		
		// The block state passed in becomes the starting touch count.
		numberOfTouched = blockState;
		
		ThirdEyeTopSR.sortingOrder = 205;
		
		ThirdEyeTopGlow.SetActive (false);
		Glow.SetActive (false);
		
		// Clearing the flag lets touchMe light a reused face again.
		FaceLight = false;
		
		ps.startColor = Black;

        // Starting at a random normalized time stops neighbouring faces from animating in step.
        animator.Play("FlyingFace", -1, Random.Range(0, 1.0f));

        // Undoes the 180-degree flip that touchMe applies when the face lights up.
        Mouth.transform.rotation = Quaternion.Euler(0, 0, 0);
    }
	
	public void SetPos (float x, float y)
	{
		transform.position = position = new Vector2 (x, y);

		// Main is set so that its scaled height / 200 sits above the floor, for example 0.5 units
		// for a y scale of 100.
		goMain.transform.position = new Vector2 (goMain.transform.position.x, floorposition + goMain.transform.localScale.y / 200);

		// The bounds reflect the current scale, so Initialize must run first. With a zone centred
		// at 0 that is 10 tall and a head 1 tall, topLimit is 4 and bottomLimit is −3.5.
		topLimit = srZone.bounds.center.y + srZone.bounds.size.y / 2 - srHead.bounds.size.y;
		bottomLimit = srZone.bounds.center.y - srZone.bounds.size.y / 2 + srHead.bounds.size.y * 1.5f;
	}
	
	public Vector3 GetSize ()
	{
		return (selfColl.bounds.size);
	}
	
	public GameObject GetGameObject ()
	{
		// Returns the Main child, not the root object that holds this script.
		return (goMain);
	}
	
	public Transform GetTransform ()
	{
		return (MainTransform);
	}
	
	public float eyeMoveSpeed = 0.6f;
	public float followDistance = 13;
	
	public void touchMe (Collision2D coll)
	{
		numberOfTouched++;

        gController.soundManager.PlayRandomSound ();
		
		// Only a hit on the head child lights the face, and only while it is still dark, so
		// repeated hits only count and play the random sound.
		if (coll.transform == childSwitch && !FaceLight) {
			Glow.SetActive (true);

            Mouth.transform.rotation = Quaternion.Euler(0, 0, 180);
			
			FaceLight = true;
			
			ps.startColor = White;
			
			animator.Play ("GlowFlyingFace",-1,0);

            // The integer Range excludes its upper bound, so every index of the FlyingFace clip
            // array can be picked.
            gController.soundManager.PlayGameSound (gController.soundManager.FlyingFace [Random.Range (0, gController.soundManager.FlyingFace.Length)], true);
		}
	}
	
	
	private int direction = 1;
	private float accel = 1.002f;
	
	private bool On;
	private bool isFollowing;
	private bool FaceLight;
	private Vector2 currentSpeed = new Vector2 (0, 0);
	private float mass = 0.8f;

	private float bottomLimit;
	private float topLimit;

	public float maxSpeed;
	private float gravityForce;
	
	private bool thrustOn;
	private bool restoringEyePosition;
	
	private float aggresiveSpeed = 2;	
	
	/// <summary>
	/// Caps the speed at maxSpeed. Above topLimit the face turns down unless it is following, and
	/// below bottomLimit it always turns up.
	/// </summary>
	private void FixDirection()
	{
		if (currentSpeed.magnitude > maxSpeed) {
			currentSpeed = Vector2.ClampMagnitude (currentSpeed, maxSpeed);
		}
		
		if (Head.transform.position.y > topLimit) {
			
			if (!isFollowing) {
				direction = -1;
			}
			
		} else if (Head.transform.position.y < bottomLimit) {
			
			direction = 1;
		}
	}
	
	/// <summary>
	/// Upward thrust and gravity add up each frame: at a 0.02 s frame the thrust adds 1.002 × 0.02
	/// ≈ 0.020 and gravity removes 0.784 × 0.02 ≈ 0.016, a net gain of about 0.004. While
	/// following, the thrust is doubled.
	/// </summary>
	private void FixSpeed ()
	{
		if (direction == 1) {
			
			if (isFollowing) {
				currentSpeed.y += direction * accel * Time.deltaTime * aggresiveSpeed;
			} else {
				currentSpeed.y += direction * accel * Time.deltaTime;
			}

			// The thrustOn flag makes the particles start or stop only when the direction changes,
			// not on every frame.
			if (!thrustOn) {
				ps.Play ();
				thrustOn = true;
			}
		} else {
			if (thrustOn) {
				ps.Stop ();
				thrustOn = false;
			}
		}
		
		currentSpeed.y -= gravityForce * Time.deltaTime;	
	}
	
	/// <summary>
	/// The lerp fraction is the elapsed time, so from one second on each eye centre lands on its
	/// eye, and the loop ends after two seconds.
	/// </summary>
	private IEnumerator EyeRestore ()
	{
		float maxTime = 2.0f;
		float currentTime = 0;
		
		
		while (currentTime <= maxTime)
		{
			yield return null;
			currentTime += Time.deltaTime;
			rightEyeCenter.transform.position = Vector3.Lerp (rightEyeCenter.transform.position, rightEye.transform.position, currentTime);
			leftEyeCenter.transform.position = Vector3.Lerp (leftEyeCenter.transform.position, leftEye.transform.position, currentTime);
		}
	} 
	
	void Update ()
	{

	}

	/// <summary>
	/// The explicit IBlock members below pass each call unchanged to the BlockBase method of the
	/// same name.
	/// </summary>
	int IBlock.GetBlockWidth ()
	{
		return(GetBlockWidth ());
	}

	Flag IBlock.GetFlag ()
	{
		return(GetFlag ());
	}

	float IBlock.GetMoveRange ()
	{
		return(GetMoveRange ());
	}

	Vector2 IBlock.GetPosition ()
	{
		return(GetPosition ());
	}

	GameObject IBlock.GetRootGO ()
	{
		return(GetRootGO ());
	}

	int IBlock.GetTouchCount ()
	{
		return(GetTouchCount ());
	}

	void IBlock.SetTouchCount (int touchCountParam)
	{
		SetTouchCount (touchCountParam);
	}

	Collider2D IBlock.GetCollider ()
	{
		return(GetCollider ());
	}

	void IBlock.SetFloorPosition (float fp)
	{
		SetFloorPosition (fp);
	}

	void IBlock.SetFlag (Flag f)
	{
		SetFlag (f);
	}

	void IBlock.SetType (string type)
	{
		SetType (type);
	}

	string IBlock.GetBlockType ()
	{
		return(GetBlockType ());
	}

	bool IBlock.GetIsOccurrence ()
	{
		return(GetIsOccurrence ());
	}

	bool IBlock.GetTouched ()
	{
		return(GetTouched ());
	}

	void IBlock.SetTouched (bool isTouched)
	{
		SetTouched (isTouched);
	}

	void IBlock.SetIsOccurrence (bool isOcc)
	{
		SetIsOccurrence (isOcc);
	}

	void IBlock.SetMaxHeight (float y)
	{
		SetMaxHeight (y);
	}

	void IBlock.SetBlockWidth (int bWidth)
	{
		SetBlockWidth (bWidth);
	}

	void IBlock.SetMovementRange (float range)
	{
		SetMovementRange (range);
	}

	void IBlock.SetRotationSpeed (float rotateSpeed)
	{
		SetRotationSpeed (rotateSpeed);
	}

	void IBlock.IncTouchCount ()
	{
		IncTouchCount ();
	}

    /// <summary>
    /// White is the particle start colour once the face is lit, and Black is the colour after
    /// Initialize.
    /// </summary>
    public Color White;
    public Color Black;
}
