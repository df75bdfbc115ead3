/*
 * BasicBlock is a block with a Main child for collision and size, plus a Drawings child, a
 * TriangleGrass decoration and a Canvas text that reflect its stored state. Initialize scales Main
 * and uses blockState to pick which decorations show. SetPos then places Main on the floor and
 * lines the drawings and text up with Main's sprite bounds. touchMe counts touches and plays a
 * random sound, and the IBlock members forward to inherited members.
 */
using UnityEngine;

public class BasicBlock : BlockBase, IBlock
{
	public Vector3 position;
	private GameObject TriangleGrass;

	public int height = 1;
	private float Iniy;
	public float speedForce = 0.0001f;
	public float bounceEdgeHeight = 0.11f;

	private GameObject goMain;
	public GameObject TopText; 
	public Transform MainTransform;
	private GameObject Drawings;
	private SpriteRenderer DrawingsSR;

	private void Awake()
	{

	    SetBasics();

	    goMain = transform.Find ("Main").gameObject; // must remmeber to call awake first

	    selfColl = goMain.GetComponent<Collider2D>();

	    MainTransform = goMain.transform;

		Drawings = transform.Find ("Drawings").gameObject;
		// The sprite renderer read here belongs to Main, so the bounds used in SetPos come from
		// Main's sprite.
		DrawingsSR = goMain.GetComponent<SpriteRenderer>();
		TriangleGrass = goMain.transform.Find ("TriangleGrass").gameObject;
		TopText = transform.Find ("Canvas").gameObject;
	}

	public void Initialize(float width, float height, int blockState)
	{
		LoadComponents ();
		goMain.transform.localScale = new Vector2(width, height);
		// Both decorations are hidden first, so state 2 and states above 3 end with neither shown.
		TopText.SetActive(false);
		TriangleGrass.SetActive (false);
		numberOfTouched = blockState;
		switch (numberOfTouched) {
		case 0: TriangleGrass.SetActive(false);
			break;
		case 1:	TriangleGrass.SetActive(true);	
			 break;
		case 3:	TriangleGrass.SetActive(false);	
            // State 3 shows the top text only when the controller's userTargetLevel is 3.
            if (gController.userTargetLevel == 3)    
			TopText.SetActive(true);	
			break;
		default: 
			break;
		}
	}

	public void SetPos(float x, float y)
	{
		transform.position =  position = new Vector2(x, y);
		goMain.transform.position = new Vector2(goMain.transform.position.x, floorposition + (goMain.transform.localScale.y / 200));
		Bounds bounds = DrawingsSR.bounds;
		// Drawings is scaled square from Main's width; a width of 400 gives 2 on both axes.
		Drawings.transform.localScale = new Vector2(goMain.transform.localScale.x / 200, goMain.transform.localScale.x / 200);
		// Its local y is the sprite bounds' centre minus that scale, so with a centre of 1 and a
		// scale of 2 it sits at -1.
		Drawings.transform.localPosition = new Vector2(goMain.transform.localPosition.x, bounds.center.y - (Drawings.transform.localScale.y));

		// Centres the top text horizontally and puts it at the height of the sprite bounds'
		// centre.
		TopText.transform.localPosition = new Vector2(0, bounds.center.y);
	}



	// gets colliders bounds which is to be used to get size
	public Vector3 GetSize()
    {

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
