/*
 * BigBlock is the plainest block variant. Awake runs the inherited setup and takes its collider
 * from a Main child, Initialize scales Main and restores the touch count, and SetPos stands Main
 * on the floor. touchMe counts a touch and plays a random sound, and the IBlock members forward
 * each call to the inherited member of the same name.
 */
using UnityEngine;

public class BigBlock : BlockBase, IBlock
{
	public Vector3 position;
	private GameObject TriangleGrass;

	public int height = 1;
	private float Iniy;
	public float speedForce = 0.0001f;
	public float bounceEdgeHeight = 0.11f;

	private GameObject goMain;

	public Transform MainTransform;

	private void Awake()
	{

	    SetBasics();

	    goMain = transform.Find ("Main").gameObject; // must remmeber to call awake first
	    MainTransform = goMain.transform;
		// selfColl must be set here before GetSize is called, since GetSize reads its bounds.
		selfColl = goMain.GetComponent<Collider2D>();

	}

	public void Initialize(float width, float height, int blockState)
	{
		LoadComponents ();

		goMain.transform.localScale = new Vector2(width, height);
		// The stored state is written straight into the touch count, so a block can start already
		// touched.
		numberOfTouched = blockState;
	}

	public void SetPos(float x, float y)
	{
		transform.position =  position = new Vector2(x, y);
		// Main keeps its x and is raised by localScale.y / 200 above floorposition; a height of
		// 200 puts its centre 1 unit above the floor.
		goMain.transform.position = new Vector2(goMain.transform.position.x, floorposition + (goMain.transform.localScale.y / 200));
	}



	// gets colliders bounds which is to be used to get size
	public Vector3 GetSize()
    {

	    return selfColl.bounds.size;

    }

	public GameObject GetGameObject()
	{

		// Returns Main rather than the root, so callers get the object that carries the collider.
		return goMain;
	}


	public Transform GetTransform()
	{
		return MainTransform;
	}

    public void touchMe(Collision2D coll)
    {

		numberOfTouched++;

		gController.soundManager.PlayRandomSound ();
    }

	int IBlock.GetBlockWidth() { return GetBlockWidth(); }
	Flag IBlock.GetFlag() { return GetFlag(); }
	float IBlock.GetMoveRange() { return GetMoveRange(); }
	Vector2 IBlock.GetPosition() { return GetPosition(); }
	GameObject IBlock.GetRootGO() { return GetRootGO(); }
	int IBlock.GetTouchCount() { return GetTouchCount(); }
	void IBlock.SetTouchCount(int touchCountParam) { SetTouchCount(touchCountParam); }
	Collider2D IBlock.GetCollider() { return GetCollider(); }
	void IBlock.SetFloorPosition(float fp) { SetFloorPosition(fp); }
	void IBlock.SetFlag(Flag f) { SetFlag(f); }
	void IBlock.SetType(string type) { SetType(type); }
	string IBlock.GetBlockType() { return GetBlockType(); }
	bool IBlock.GetIsOccurrence() { return GetIsOccurrence(); }
	bool IBlock.GetTouched() { return GetTouched(); }
	void IBlock.SetTouched(bool isTouched) { SetTouched(isTouched); }
	void IBlock.SetIsOccurrence(bool isOcc) { SetIsOccurrence(isOcc); }
	void IBlock.SetMaxHeight(float y) { SetMaxHeight(y); }
	void IBlock.SetBlockWidth(int bWidth) { SetBlockWidth(bWidth); }
	void IBlock.SetMovementRange(float range) { SetMovementRange(range); }
	void IBlock.SetRotationSpeed(float rotateSpeed) { SetRotationSpeed(rotateSpeed); }
	void IBlock.IncTouchCount() { IncTouchCount(); }
}
