/*
 * BlackBlock is a block whose collider sits on a child named block and whose animator sits on the
 * root. Its touch count doubles as an animation state: Initialize maps blockState to a starting
 * animation. touchMe may switch the block to its triangle animation early at random, or on the
 * fifth touch, and afterwards the count stays at 5 or more, so neither switch fires again. The
 * IBlock members forward to inherited members.
 */
using UnityEngine;

public class BlackBlock : BlockBase, IBlock
{
	public Vector3 position;

	private float maxScale;
	private float speedscaleBlock;

	private Animator animator;

	private Transform WindowBlock;
	private GameObject WindowBlockOB; 

	private GameObject goMain;
	public Transform MainTransform;

	private void Awake()
	{

	    SetBasics();

	    goMain = transform.Find ("block").gameObject; // must remmeber to call awake first

	    MainTransform = goMain.transform;

	    animator = gameObject.GetComponent<Animator>();
	    selfColl = goMain.GetComponent<Collider2D>();

	}

	public void Initialize(float width, float height, int blockState)
	{
	    LoadComponents();



		goMain.transform.localScale = new Vector2(width, height);
		numberOfTouched = blockState;

		switch (numberOfTouched) {
		// Layer -1 with time 0 restarts the named state from its start. States 1 and 2 also set
		// the count to 6, which is past both triangle paths in touchMe.
		case 0: animator.Play ("BaseBlackBlock", -1, 0f);
			break;
		case 1:	animator.Play ("UpTriangle", -1, 0f);
			numberOfTouched = 6;
			break;
		case 2:	animator.Play("BigTriangleUp", -1, 0f);
			numberOfTouched = 6;
			break;
		default: 
			break;
			}

    }

	public void SetPos(float x, float y)
	{
		transform.position =  position = new Vector2(x, y);
		goMain.transform.position = new Vector2(goMain.transform.position.x, floorposition + (goMain.transform.localScale.y / 200));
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

        // Random.Range(0, 3) on ints returns 0, 1 or 2, so one touch in three while the count is
        // below 5 jumps straight to the triangle and sets the count to 10.
        if (UnityEngine.Random.Range(0, 3) == 0 && numberOfTouched < 5)
        {
			animator.Play ("UpTriangle", -1, 0f);
			gController.soundManager.PlayBlackBlock (0);

			numberOfTouched = 10;

        }



		// After the random jump the count is 10, so the default case still plays the random sound.
		// Reaching 5 through ordinary touches (for example 4 becoming 5) plays the triangle here.
		// Later touches only play the random sound, unless the count is set back below 5.
		switch (numberOfTouched) {

			case 5: 
				animator.Play ("UpTriangle", -1, 0f);
				gController.soundManager.PlayRandomSound ();
				gController.soundManager.PlayBlackBlock (0);
			break;

		default: gController.soundManager.PlayRandomSound ();
			break;
		}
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
