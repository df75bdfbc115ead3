/*
 * Sets up an animated block whose child Main carries the collider and an Animator, with a glow
 * sprite deeper under Main. Awake caches these and sets transform culling on the animator.
 * Initialize scales Main, starts the Elevator animation at a random point, restores the touch
 * count and reshapes the glow. SetPos then places the root and raises Main above the floor line.
 * The explicit IBlock members only forward to BlockBase.
 */
using UnityEngine;

public class ElevatorBlock:BlockBase,IBlock
{
	public Vector3 position;
	private GameObject goMain;
	public Transform MainTransform;
	private Animator animator;
	private GameObject Glow;
	void Awake ()
	{
		SetBasics ();
		goMain = transform.Find ("Main").gameObject;
		Glow = transform.Find ("Main/Plate/LightTriangle/Glow").gameObject;
		MainTransform = goMain.transform;
		this.selfColl = goMain.GetComponent<Collider2D>();
		animator = goMain.GetComponent<Animator>();
		// With this culling mode the Animator skips transform updates while its renderers are off
		// screen.
		animator.cullingMode = AnimatorCullingMode.CullUpdateTransforms;
	}

	public void Initialize (float width, float height, int blockState)
	{
		this.LoadComponents ();

		this.goMain.transform.localScale = new Vector2 (width, height);
		// A random start between 0 and 1 of the clip keeps several elevators from moving in step.
		animator.Play ("Elevator", -1, Random.Range (0f, 1f));
		this.numberOfTouched = blockState;
		// Glow's y scale is rebuilt from its x scale times Main's width to height ratio, so Main's
		// stretch does not distort it. With Glow x 1, width 200 and height 100, y becomes 2, and
		// 2×100 equals 1×200. Because y comes from x each time, calling Initialize again does not
		// compound the change.
		Glow.transform.localScale = new Vector2(Glow.transform.localScale.x, Glow.transform.localScale.x*goMain.transform.localScale.x/goMain.transform.localScale.y);
	}

	public void SetPos (float x, float y)
	{
		position = transform.position = new Vector2 (x, y);
		goMain.transform.position = new Vector2 (goMain.transform.position.x, floorposition + goMain.transform.localScale.y / 200f);
	}

	public Vector3 GetSize ()
	{
		return selfColl.bounds.size;
	}

	public GameObject GetGameObject ()
	{
		return goMain;
	}

	public Transform GetTransform ()
	{
		return MainTransform;
	}

	public void touchMe (Collision2D coll)
	{
		numberOfTouched++;
		gController.soundManager.PlayRandomSound ();
	}

	int IBlock.GetBlockWidth ()
	{
		return GetBlockWidth ();
	}
	
	Flag IBlock.GetFlag ()
	{
		return GetFlag ();
	}

	float IBlock.GetMoveRange ()
	{
		return GetMoveRange ();
	}

	Vector2 IBlock.GetPosition ()
	{
		return GetPosition ();
	}
	
	GameObject IBlock.GetRootGO ()
	{
		return GetRootGO ();
	}
	
	int IBlock.GetTouchCount ()
	{
		return GetTouchCount ();
	}
	
	void IBlock.SetTouchCount (int touchCountParam)
	{
		SetTouchCount (touchCountParam);
	}
	
	Collider2D IBlock.GetCollider ()
	{
		return GetCollider ();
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
		return GetBlockType ();
	}
	
	bool IBlock.GetIsOccurrence ()
	{
		return GetIsOccurrence ();
	}
	
	bool IBlock.GetTouched ()
	{
		return GetTouched ();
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

}
