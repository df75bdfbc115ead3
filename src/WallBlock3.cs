/*
 * A wall block with two alternative children, Main and Main2; Initialize activates one of them
 * according to blockState. State 0 selects Main and state 1 selects Main2. The chosen child
 * becomes goMain, MainTransform and the collider source for GetSize, SetPos and the IBlock
 * queries. Any other state keeps the previous choice and applies no width or height. All IBlock
 * members forward explicitly to BlockBase.
 */
using UnityEngine;

public class WallBlock3 : BlockBase, IBlock {

	[HideInInspector]
	public Vector3 position;
	private GameObject goMain, goMain1, goMain2;
	
	public Transform MainTransform;
	
	Animator animator;
	
	void Awake(){
		SetBasics();
		goMain1 = transform.Find("Main").gameObject;
		goMain2 = transform.Find("Main2").gameObject;
		// Main is the default until Initialize chooses otherwise, so SetPos and GetSize work on
		// Main before any state is applied.
		goMain = goMain1;
		MainTransform = goMain.transform;
		selfColl = goMain.GetComponent<Collider2D>();
		
		if (goMain.GetComponent<Animator>() != null) {
			animator = goMain.GetComponent<Animator>();
			// CullCompletely stops the animator while off screen. Only Main's animator is looked
			// up.
			animator.cullingMode = AnimatorCullingMode.CullCompletely;
		}
	}

	public void Initialize(float width, float height, int blockState){
		LoadComponents ();
		numberOfTouched = blockState;

		// A negative x scale on the root is made positive, so the root never mirrors the block.
		if (transform.localScale.x < 0)
		{
			transform.localScale = new Vector2(transform.localScale.x * (-1), transform.localScale.y);  
		}
		switch (numberOfTouched) {
			case 0://Block default
				goMain = goMain1;
				goMain.SetActive(true);
				goMain2.SetActive(false);
				MainTransform = goMain.transform;
				selfColl = goMain.GetComponent<Collider2D>();
				goMain.transform.localScale = new Vector2 (width, height);
				break;
			case 1://Block trouble
				// State 1 switches to Main2 and hides Main. The collider is re-read so GetSize
				// reports Main2's bounds.
				goMain = goMain2;
				goMain.SetActive(true);
				goMain1.SetActive(false);
				MainTransform = goMain.transform;
				selfColl = goMain.GetComponent<Collider2D>();
				goMain.transform.localScale = new Vector2 (width, height);
				break;	
			default:
				break;
		}
	}
	
	public void SetPos(float x, float y){
		// The active child is lifted above floorposition by scale.y/200; for example, height 40 on
		// floor 0 gives y 0.2.
		transform.position = position = new Vector2(x, y);
		
		//This is to align with sprite pivot upside
		goMain.transform.position = new Vector2(goMain.transform.position.x, floorposition + goMain.transform.localScale.y / 200);
	}
	
	public Vector3 GetSize(){
		return selfColl.bounds.size;
	}
	public GameObject GetGameObject(){
		return goMain;
	}
	public Transform GetTransform(){
		return MainTransform;
	}

	public void touchMe(Collision2D coll){
		// Touches only raise the counter and play a random sound. They never switch between Main
		// and Main2.
		numberOfTouched++;
		gController.soundManager.PlayRandomSound();
	}

	//Interface Methods
	int IBlock.GetBlockWidth(){
		return GetBlockWidth ();
	}
	
	Flag IBlock.GetFlag() {
		return GetFlag ();
	}
	
	float IBlock.GetMoveRange() {
		return GetMoveRange ();
	}
	
	Vector2 IBlock.GetPosition() {
		return GetPosition ();
	}
	
	GameObject IBlock.GetRootGO() {
		return GetRootGO ();
	}
	
	int IBlock.GetTouchCount() {
		return GetTouchCount ();
	}
	
	void IBlock.SetTouchCount(int touchCountParam) {
		SetTouchCount (touchCountParam);
	}
	
	
	Collider2D IBlock.GetCollider() {
		return GetCollider ();
	}
	
	void IBlock.SetFloorPosition(float fp) {
		SetFloorPosition (fp);
	}
	
	void IBlock.SetFlag(Flag f) {
		SetFlag (f);
	}
	
	void IBlock.SetType(string type){
		SetType (type);
	}
	
	string IBlock.GetBlockType(){
		return GetBlockType ();
	}
	
	bool IBlock.GetIsOccurrence(){
		return GetIsOccurrence ();
	}
	
	bool IBlock.GetTouched(){
		return GetTouched ();
	}
	
	void IBlock.SetTouched(bool isTouched){
		SetTouched (isTouched);
	}

	void IBlock.SetIsOccurrence(bool isOcc){
		SetIsOccurrence (isOcc);
	}
	
	void IBlock.SetMaxHeight(float y){
		SetMaxHeight (y);
	}

	void IBlock.SetBlockWidth(int bWidth){
		SetBlockWidth (bWidth);
	}

	void IBlock.SetMovementRange(float range){
		SetMovementRange (range);
	}

	void IBlock.SetRotationSpeed(float rotateSpeed){
		SetRotationSpeed (rotateSpeed);
	}

	void IBlock.IncTouchCount(){
		IncTouchCount ();
	}
	
}
