/*
 * Places and scales a block whose visible and colliding part is the child named Main, and counts
 * how often it is touched. Awake caches Main, its transform and its collider. Initialize then
 * sizes Main and restores the touch count, and SetPos moves the root and lifts Main above the
 * floor line. The explicit IBlock members each forward to the BlockBase method of the same name.
 */
using UnityEngine;

public class DoorPit : BlockBase, IBlock
{
	private GameObject goMain;
	public Transform MainTransform;
	public Vector3 position;
	private GameObject Drawings;
	private bool On;
	void Awake()
	{
		SetBasics ();
		goMain = transform.Find("Main").gameObject;
		MainTransform = goMain.transform;
		this.selfColl = goMain.GetComponent<Collider2D>();
	}
	/// <summary>
	/// Needs Awake to have run, since goMain is read here. Width and height become Main's local
	/// scale directly, and blockState is taken as the starting touch count.
	/// </summary>
	public void Initialize(float width, float height, int blockState){
		this.LoadComponents ();

		this.goMain.transform.localScale = new Vector2 (width,height);
		this.numberOfTouched = blockState;
	}
	public void SetPos(float x, float y){
		position = transform.position = new Vector2 (x, y);
		// Main's x follows the root that was just moved, and only y is replaced. With
		// floorposition 0 and a height scale of 300, Main's centre sits at 1.5.
		goMain.transform.position = new Vector2 (goMain.transform.position.x, floorposition+goMain.transform.localScale.y/200f);
	}
	public Vector3 GetSize ()
	{
		return selfColl.bounds.size;
	}
	public GameObject GetGameObject ()
	{
		return goMain;
	}
	public Transform GetTransform ()
	{
		return MainTransform;
	}
	public void touchMe(Collision2D coll){
		numberOfTouched++;
		gController.soundManager.PlayRandomSound ();
	}
	int IBlock.GetBlockWidth(){
		return GetBlockWidth ();
	}
	
	Flag IBlock.GetFlag(){
		return GetFlag ();
	}
	float IBlock.GetMoveRange(){
		return GetMoveRange ();
	}
	Vector2 IBlock.GetPosition(){
		return GetPosition ();
	}
	
	GameObject IBlock.GetRootGO()
	{
		return GetRootGO ();
	}
	
	int IBlock.GetTouchCount()
	{
		return GetTouchCount ();
	}
	
	void IBlock.SetTouchCount(int touchCountParam)
	{
		SetTouchCount (touchCountParam);
	}
	
	Collider2D IBlock.GetCollider()
	{
		return GetCollider ();
	}
	
	void IBlock.SetFloorPosition(float fp)
	{
		SetFloorPosition (fp);
	}
	void IBlock.SetFlag(Flag f)
	{
		SetFlag (f);
	}
	
	void IBlock.SetType(string type)
	{
		SetType (type);
	}
	
	string IBlock.GetBlockType()
	{
		return GetBlockType ();
	}
	
	bool IBlock.GetIsOccurrence()
	{
		return GetIsOccurrence ();
	}
	
	bool IBlock.GetTouched()
	{
		return GetTouched ();
	}
	
	void IBlock.SetTouched(bool isTouched)
	{
		SetTouched (isTouched);
	}
	void IBlock.SetIsOccurrence(bool isOcc)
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
	void IBlock.SetMovementRange(float range){
		SetMovementRange (range);
	}
	void IBlock.SetRotationSpeed(float rotateSpeed)
	{
		SetRotationSpeed (rotateSpeed);
	}
	void IBlock.IncTouchCount()
	{
		IncTouchCount ();
	}
	
}
