/*
 * Bank is a block whose collider sits on a Main child, while its artwork and animator sit on a
 * separate Drawings child that SetPos fits on top of Main. Initialize sizes Main, restores the
 * touch count and snaps the reset animation to its end. touchMe starts the roar animation only
 * when it is not already playing. The IBlock members forward to inherited members of the same
 * name.
 */
using UnityEngine;

public class Bank : BlockBase, IBlock
{


	private Animator animator;

	// crate main 
    private GameObject goMain;

	// alternate main
	private GameObject Drawings;

	public Transform MainTransform;
	public Vector3 position;

	private void Awake()
	{

	    SetBasics();

	    goMain = transform.Find("Main").gameObject;
	    MainTransform = goMain.transform;

		selfColl = goMain.GetComponent<Collider2D>();

		Drawings = transform.Find("Drawings").gameObject;
		animator = Drawings.GetComponent<Animator>();

	}

	public void Initialize(float width, float height, int blockState)
	{

		LoadComponents ();

		goMain.transform.localScale = new Vector2(width, height);
        
        numberOfTouched = blockState;
        // Normalized time 1 jumps straight to the end of BankReset on layer 0.
        animator.Play("BankReset", 0, 1f);

	}

	public void SetPos(float x, float y)
	{
		transform.position = position = new Vector2(x, y);
		// Lifts Main above the floor by localScale.y / 200, so for a height of 300 its centre sits
		// at floorposition + 1.5.
		goMain.transform.position = new Vector2(goMain.transform.position.x, floorposition + (goMain.transform.localScale.y / 200));
		// Drawings stays square and is sized from Main's width: a width of 240 gives a scale of
		// 200 on both axes.
		Drawings.transform.localScale = new Vector2(goMain.transform.localScale.x / 1.2f, goMain.transform.localScale.x / 1.2f);
		// Drawings is placed relative to Main's new y: half the collider height up, minus its own
		// scale / 200 and one twelfth of the collider width. This line must therefore run after
		// Main is moved.
		Drawings.transform.position = new Vector2(transform.position.x, goMain.transform.position.y + ((selfColl.bounds.size.y/2) - Drawings.transform.localScale.y/200) - (selfColl.bounds.size.x/12));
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
		gController.soundManager.PlayRandomSound();


		// Checking the current state keeps repeated touches during the Bank animation from
		// replaying the roar or restarting the clip.
		if (!(animator.GetCurrentAnimatorStateInfo(0).IsName("Bank")))
		{

			gController.soundManager.PlayGameSound(gController.soundManager.Roar, true);

			animator.Play("Bank", 0, 0f);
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
