/*
 * Runs a collectible feather: the child Main animates and can be caught, and a sibling particle
 * system bursts where it was. The sun is looked up by the name CircleSun in Start, so CatchFeather
 * relies on Start having run. A catch only takes effect while the sun is alive; it plays the
 * particles, lights the sun and hides Main, and Initialize shows Main again.
 */
using System;
using UnityEngine;

public class Feather : BlockBase, IBlock
{
	public int interval;
	private Animator animator;
	private GameObject goMain;
	private GameObject Explosion;
	private ParticleSystem FeatherParticlesPS;
	private GameObject sunRef;
	private Sun sunRefSC;
	private Vector2 direction;
	void Awake ()
	{
		SetBasics();
		goMain = transform.Find("Main").gameObject;		
		this.selfColl = goMain.GetComponent<Collider2D>();
		animator = goMain.GetComponent<Animator>();
		animator.cullingMode = AnimatorCullingMode.CullUpdateTransforms;
		Explosion = transform.Find("FeatherParticles").gameObject;
		FeatherParticlesPS = Explosion.GetComponent<ParticleSystem>();

	}

	void Start(){
		sunRef = GameObject.Find ("CircleSun");
		sunRefSC = sunRef.GetComponent<Sun> ();
	}
	
	public void Initialize(float width, float height, int blockState){
		LoadComponents();
		goMain.SetActive(true);
	}
	
	public override void SetScale(Vector2 scale) {
		// Both bounds are 175, so the scale is always 175 on both axes and the passed scale is not
		// read.
		int rand = UnityEngine.Random.Range(175,175);
		goMain.transform.localScale = new Vector2 (rand,rand);
	}
	
	public void CatchFeather(){
		if (sunRefSC.alive) {
			// Main and FeatherParticles are both direct children of the root, so copying Main's
			// local rotation and position puts the burst exactly on the feather.
			Explosion.transform.localRotation = goMain.transform.localRotation;
			Explosion.transform.localPosition = goMain.transform.localPosition;
			FeatherParticlesPS.Play();
			sunRefSC.LightSun();
			goMain.SetActive(false);
		}
	}
	
	public Vector3 GetSize(){
		return selfColl.bounds.size;
	}
	
	public Transform GetTransform(){
		return goMain.transform;
	}
	
	public GameObject GetGameObject(){
		return this.gameObject;
	}
	
	public void SetPos(float x, float y){
		// The root sits 3 units above the requested y, and the Feather animation restarts at a
		// random phase so feathers do not move in step.
		this.transform.position = new Vector2 (x,y+3f);
		animator.Play("Feather", -1, UnityEngine.Random.Range(0f,1f));
	}
	
	/// <summary>
	/// Counts touches but, unlike the other blocks here, plays no sound.
	/// </summary>
	public void touchMe(Collision2D coll){
		numberOfTouched++;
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
