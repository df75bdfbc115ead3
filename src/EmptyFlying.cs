/*
 * Provides a block that shows and collides through its child Main but ignores touches. Its size
 * comes only from SetScale, which shrinks the requested scale to 90 percent. SetPos moves the root
 * with no floor offset. GetGameObject hands out the root rather than Main, so anything attached
 * through it follows the whole block.
 */
using UnityEngine;

public class EmptyFlying : BlockBase, IBlock
{
	private GameObject goMain;
	private Vector2 originalSize;
	
	void Awake ()
	{
		SetBasics ();
		goMain = transform.Find ("Main").gameObject;
		this.selfColl = goMain.GetComponent<Collider2D>();
	}
	
	public void Initialize (float width, float height, int blockState)
	{
		this.LoadComponents ();
		
		this.originalSize = new Vector2 (width, height);
		// Main is re-centred on the root here, and its scale is left to SetScale; width and height
		// are only kept in originalSize.
		this.goMain.transform.localPosition=new Vector2(0f,0f);
	}

	public override void SetScale (Vector2 scale)
	{
		// Each axis keeps its own factor: a scale of (2, 5) gives (1.8, 4.5).
		goMain.transform.localScale = new Vector2 (scale.x * .9f, scale.y * .9f);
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

	public void SetPos (float x, float y)
	{
		this.transform.position = new Vector2 (x, y);
	}

	/// <summary>
	/// Does nothing, so collisions with this block change neither its touch count nor play a sound.
	/// </summary>
	public void touchMe (Collision2D coll)
	{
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
