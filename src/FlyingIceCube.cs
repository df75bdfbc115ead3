/*
 * Sets up a spinning ice cube block. Awake caches the Main child and its collider and takes the
 * Animator from the hierarchy's root, and SetPos moves the block and restarts the rotation clip at
 * a random point. A touch only counts and plays a random sound, and the IBlock members pass each
 * call to BlockBase.
 */
using UnityEngine;

public class FlyingIceCube: BlockBase, IBlock
{
	Animator animator;
	
	GameObject goMain;
	
	void Awake ()
	{
		SetBasics ();
		
		goMain = this.transform.Find ("Main").gameObject;		
		selfColl = goMain.GetComponent<Collider2D> ();
		
		// The Animator comes from the top-level root, not from this object, so the root must carry
		// one. With CullCompletely it stops animating while its renderers are not visible.
		animator = this.transform.root.gameObject.GetComponent<Animator>();
		animator.cullingMode = AnimatorCullingMode.CullCompletely;
	}
	
	public void Initialize (float width, float height, int blockState)
	{
		LoadComponents ();
	}
	
	public override void SetScale (Vector2 scale)
	{
		// Only scale.x is used, for both axes, so the cube stays square at 80% of the requested
		// width: (2, 3) gives (1.6, 1.6).
		goMain.transform.localScale = new Vector2(scale.x * 0.8f,scale.x * 0.8f);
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
		// Returns the object that holds this script, while GetTransform returns the Main child.
		return gameObject;
	}
	
	public void SetPos (float x, float y)
	{
		this.transform.position = new Vector2 (x, y);
		// A random normalized start time keeps neighbouring cubes from spinning in step.
		animator.Play ("FlyingIceCubeRotation",-1,Random.Range(0,1.0f));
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
