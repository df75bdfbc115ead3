/*
 * A water block built from a "Water" child and a "WaterFloor" child. The floor's collider serves
 * as the block collider. Initialize scales both children and fits the particle emitter's box to
 * the water, and SetPos places the root and lifts each child by its height scale / 200.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlockWater : BlockBase, IBlock {

	public Vector3 size;
	private float maxScale;
	private float mfX;
	private GameObject goFloor;
	public Vector3 position;
	public int counterblack;
	public ParticleSystem WaterPS;
	public Transform MainTransform;
	public float speedForce = 0.0001f;
	private GameObject goWater;
	private float height;
	private Collider2D waterColl;
	private Collider2D floorColl;

	private void Awake(){
		SetBasics ();
		goWater = transform.Find ("Water").gameObject;
		goFloor = transform.Find ("WaterFloor").gameObject;
		waterColl = goWater.GetComponent<Collider2D> ();
		floorColl = goFloor.GetComponent<Collider2D> ();
		selfColl = floorColl;
		MainTransform = goWater.transform;
	} 

	public override void LoadComponents(){
		// Height is the sum of both collider heights, measured here before Initialize rescales the
		// children.
		height = waterColl.bounds.size.y + floorColl.bounds.size.y;
		base.LoadComponents ();
	}
	
	public void Initialize(float width , float height, int blockState){
		LoadComponents ();
		numberOfTouched = blockState;
		goWater.transform.localScale = new Vector2 (width, height);
		size = goWater.GetComponent<Collider2D>().bounds.size;
		maxScale = UnityEngine.Random.Range (1f, 10f);
		// The floor always gets a height scale of 200, so SetPos puts its center 1 unit above
		// floorposition.
		goFloor.transform.localScale = new Vector2 (width, 200f);
		if (transform.localScale.y < maxScale) {
			maxScale = transform.localScale.y;
		}
		var ShapeMain = WaterPS.shape;
		// Converts scale to box size by dividing by 100, so a 300 by 150 water gives a 3 by 1.5
		// box.
		ShapeMain.box = new Vector2 (goWater.transform.localScale.x/100f, goWater.transform.localScale.y/100f);
	}

	void Start(){

	}

	public Vector3 GetSize(){
		return size;
	}

	public override float GetHeight(){
		return height;
	}
	
	public GameObject GetGameObject(){
		return gameObject;
	}
	
	public void SetPos(float x, float y){
		transform.position = position = new Vector2 (x, y);
		goWater.transform.position = new Vector2 (goWater.transform.position.x, floorposition + goWater.transform.localScale.y / 200f);
		goFloor.transform.position = new Vector2 (goFloor.transform.position.x, floorposition + goFloor.transform.localScale.y / 200f);
	}


	public Transform GetTransform(){
		return MainTransform;
	}

	public void touchMe(Collision2D coll){
		numberOfTouched = numberOfTouched + 1;
		gController.soundManager.PlayRandomSound();
		gController.soundManager.PlayPlusOneSound ();

	}
}
