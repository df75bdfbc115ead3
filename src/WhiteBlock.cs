/*
 * A block in two parts: a child Main holds the size and collider, and a child Drawings holds an
 * animated overlay. Initialize scales Main and stores blockState as the touch count. SetPos places
 * Main above the floor, then sizes and positions Drawings from Main's scale and collider bounds,
 * so SetPos must follow Initialize. A touch plays a random sound; unless the WhiteBlock animation
 * is already running, it also plays a roar and that animation.
 */
using UnityEngine;

public class WhiteBlock : BlockBase, IBlock {

	private GameObject goMain;
	private GameObject Drawings;
	
	public Transform MainTransform;
	
	[HideInInspector]
	public Vector3 position;
	
	Animator animator;
	
	void Awake(){
		SetBasics();
		goMain = transform.Find("Main").gameObject;
		MainTransform = goMain.transform;
		selfColl = goMain.GetComponent<Collider2D>();
		Drawings = transform.Find ("Drawings").gameObject;
		// Drawings needs an Animator, because touchMe queries it directly.
		animator = Drawings.GetComponent<Animator> ();
	}

	public void Initialize(float width, float height, int blockState){
		LoadComponents ();

		goMain.transform.localScale = new Vector2 (width, height);
		numberOfTouched = blockState;
	}
	
	public void SetPos(float x, float y){
		// Main is lifted to floorposition plus scale.y/200 before Drawings is placed relative to
		// it.
		transform.position = position = new Vector2(x, y);
		
		//This is to align with sprite pivot upside
		goMain.transform.position = new Vector2(goMain.transform.position.x, floorposition + goMain.transform.localScale.y / 200);
		
		// Drawings is square and sized from Main's width only. For example, a Main x scale of 120
		// gives 100 by 100.
		Drawings.transform.localScale = new Vector2 (goMain.transform.localScale.x / 1.2f, goMain.transform.localScale.x / 1.2f);
		// Offset above Main's y is half the collider height, minus Drawings scale.y/200, minus one
		// twelfth of the collider width. For example, bounds 1.2 wide by 2 tall with Drawings
		// scale 100 give 1 - 0.5 - 0.1 = 0.4.
		Drawings.transform.position = new Vector2(transform.position.x, goMain.transform.position.y + (selfColl.bounds.size.y / 2 - Drawings.transform.localScale.y / 200) - selfColl.bounds.size.x / 12);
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
		numberOfTouched++;
		gController.soundManager.PlayRandomSound();
		// Checking layer 0's current state stops repeated touches from restarting the roar and
		// animation while it is still playing.
		if (!animator.GetCurrentAnimatorStateInfo (0).IsName ("WhiteBlock")) {
			gController.soundManager.PlayGameSound(gController.soundManager.BearRoar, true);
			animator.Play ("WhiteBlock", 0, 0);
		}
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
