/*
 * Sets up a square block that can fly off. FlyingSquareFlyTrigger sets the root Animator's Fly
 * flag on collision, and FyingOff clears it again. Trigger plays the church sound once, and
 * Initialize re-arms it along with scaling and placing the Main child. Touches count and play a
 * random sound, and the IBlock members pass each call to BlockBase.
 */
using UnityEngine;

public class FlyingSquare: BlockBase, IBlock
{
	GameObject goMain;
	
	Animator animator;
	
	public int interval;
	
	AudioManage soundManager;
	
	/// <summary>
	/// Only calls the base loading, which Initialize needs before it touches goMain.
	/// </summary>
	public override void LoadComponents ()
	{
		base.LoadComponents ();
	}
	
	void Awake ()
	{
		SetBasics ();
		
		goMain = this.transform.Find ("Main").gameObject;
		selfColl = goMain.GetComponent<Collider2D> ();
		
		animator = this.GetComponent<Animator>();
		animator.cullingMode = AnimatorCullingMode.CullCompletely;
	}
	
	public void Initialize (float width, float height, int blockState)
	{
		LoadComponents();
		goMain.transform.localScale = new Vector2 (width, height);
		
		// Lifts Main 0.87 units above the root, in the root's local space.
		goMain.transform.localPosition = new Vector2 (0, 0.87f);
		
		// Re-arms Trigger so a reused block can play its sound again.
		high = false;
	}
	
	public override void SetScale (Vector2 scale)
	{
		// The height is half of scale.x and scale.y is ignored, so (2, 5) gives (2, 1).
		goMain.transform.localScale = new Vector2 (scale.x, scale.x - scale.x * 0.5f);
	}
	
	
	/// <summary>
	/// Clears the Fly parameter that FlyingSquareFlyTrigger sets on collision.
	/// </summary>
	public void FyingOff ()
	{
		animator.SetBool ("Fly", false);
	}
	
	bool high;
	
	/// <summary>
	/// The high flag limits the church sound to once between Initialize calls.
	/// </summary>
	public void Trigger ()
	{		
		if (!high) {
			high = true;
            gController.soundManager.PlayChurchSound ();
		}
	}
	
	public Vector3 GetSize ()
	{
		return (selfColl.bounds.size);
	}
	
	public Transform GetTransform ()
	{
		return goMain.transform;
	}
	
	public GameObject GetGameObject ()
	{
		return gameObject;
	}
	
	public void SetPos (float x, float y)
	{
		this.transform.position = new Vector2 (x, y);
	}
	
	public void touchMe (Collision2D coll)
	{
		numberOfTouched++;
		gController.soundManager.PlayRandomSound();
	}
	
	/// <summary>
	/// Each explicit IBlock member below passes the call unchanged to the BlockBase method of the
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
}
