/*
 * Sets up a square block whose child Main holds the collider; each touch is counted and plays a
 * random sound. Initialize re-centres Main on the root, SetScale gives it its size, and SetPos
 * moves only the root, with no floor offset. GetGameObject returns the root. The explicit IBlock
 * members each forward to the BlockBase method of the same name.
 */
using UnityEngine;

public class FlyingCube : BlockBase, IBlock
{
	private GameObject goMain;
	Animator animator;

	void Awake ()
	{
		SetBasics ();
		goMain = transform.Find ("Main").gameObject;
		this.selfColl = goMain.GetComponent<Collider2D>();
		animator = goMain.GetComponent<Animator>();
	}
	
	public void Initialize (float width, float height, int blockState)
	{
		this.LoadComponents ();

		// Main's scale is not set here and is left to SetScale.
		this.goMain.transform.localPosition=new Vector2(0f,0f);
	}

	public override void SetScale (Vector2 scale)
	{
		// Only scale.x is read, for both axes, so Main stays square: a scale of (2, 5) gives (1.8,
		// 1.8).
		goMain.transform.localScale = new Vector2 (scale.x * .9f, scale.x * .9f);
	}

	void Start ()
	{

	}
	
	public Vector3 GetSize ()
	{
		return selfColl.bounds.size;
	}
	
	public Transform GetTransform ()
	{
		return goMain.transform;
	}

	public GameObject GetGameObject ()
	{
		return this.gameObject;
	}

	/// <summary>
	/// Unlike the blocks that sit on the floor, y is used exactly as given.
	/// </summary>
	public void SetPos (float x, float y)
	{
		this.transform.position = new Vector2 (x, y);
	}

	public void touchMe (Collision2D coll)
	{
		numberOfTouched++;
		gController.soundManager.PlayRandomSound();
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
