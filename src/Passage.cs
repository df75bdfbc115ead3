/*
 * Places a single-body block: Awake binds the "Main" child and its collider, Initialize scales it
 * and seeds the touch counter from the state number, and SetPos moves the root and rests Main on
 * the floor height. The IBlock members forward to the inherited BlockBase methods.
 */
using UnityEngine;

public class Passage : BlockBase, IBlock
{
	public BlockColor[] BlockColors;
	private BlockColor CurrentColor;
	public Vector3 position;
	private GameObject goMain;
	public Transform MainTransform;
	
	void Awake()
    {	
		SetBasics();
	    goMain = transform.Find("Main").gameObject;
	    MainTransform = goMain.transform;
        selfColl = goMain.GetComponent<Collider2D>();
	}
	
	public void Initialize(float width, float height, int blockState)
    {
		LoadComponents();

        goMain.transform.localScale = new Vector2(width, height);
		// The state number becomes the starting touch count, so a block in state 2 starts with a
		// count of two.
		numberOfTouched = blockState;
    }
	
	public void SetPos(float x, float y)
	{
		position = transform.position = new Vector2(x, y);
        // Main keeps its x and its center sits localScale.y / 200 above floorposition; a y scale
        // of 60 gives floorposition + 0.3.
        goMain.transform.position = new Vector2(
            goMain.transform.position.x,
            floorposition + goMain.transform.localScale.y / 200
        );
    }
	
	public Vector3 GetSize()
	{
		// The size is the world bounds of Main's collider, so it already includes Main's scale.
		return selfColl.bounds.size;
    }
	
	public GameObject GetGameObject()
	{
		return goMain;
    }
	
	public Transform GetTransform()
	{
		return MainTransform;
    }
	
	
	public void touchMe(Collision2D coll)
	{
		// Each touch adds one to the counter seeded by Initialize and plays a random sound.
		numberOfTouched++;
		gController.soundManager.PlayRandomSound();
	}
	
	// IBlock interface

	int IBlock.GetBlockWidth()
	{
		// These explicit members are reachable only through IBlock; each forwards to the inherited
		// method of the same name.
		return GetBlockWidth();
	}

	Flag IBlock.GetFlag()
	{
		return GetFlag();
	}

	float IBlock.GetMoveRange()
	{
		return GetMoveRange();
	}

	Vector2 IBlock.GetPosition()
	{
		return GetPosition();
	}

	GameObject IBlock.GetRootGO()
	{
		return GetRootGO();
	}

	int IBlock.GetTouchCount()
	{
		return GetTouchCount();
	}

	void IBlock.SetTouchCount(int touchCountParam)
	{
		SetTouchCount(touchCountParam);
	}

	Collider2D IBlock.GetCollider()
	{
		return GetCollider();
	}

	void IBlock.SetFloorPosition(float fp)
	{
		SetFloorPosition(fp);
	}

	void IBlock.SetFlag(Flag f)
	{
		SetFlag(f);
	}

	void IBlock.SetType(string type)
	{
		SetType(type);
	}

	string IBlock.GetBlockType()
	{
		return GetBlockType();
	}

	bool IBlock.GetIsOccurrence()
	{
		return GetIsOccurrence();
	}

	bool IBlock.GetTouched()
	{
		return GetTouched();
	}

	void IBlock.SetTouched(bool isTouched)
	{
		SetTouched(isTouched);
	}

	void IBlock.SetIsOccurrence(bool isOcc)
	{
		SetIsOccurrence(isOcc);
	}

	void IBlock.SetMaxHeight(float y)
	{
		SetMaxHeight(y);
	}

	void IBlock.SetBlockWidth(int bWidth)
	{
		SetBlockWidth(bWidth);
	}

	void IBlock.SetMovementRange(float range)
	{
		SetMovementRange(range);
	}

	void IBlock.SetRotationSpeed(float rotateSpeed)
	{
		SetRotationSpeed(rotateSpeed);
	}

	void IBlock.IncTouchCount()
	{
		IncTouchCount();
	}
}
