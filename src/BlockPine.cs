/*
 * Sizes and places a block whose body is the "Log" child. Awake caches that child and its
 * collider, Initialize scales it and stores blockState as the touch count, and SetPos moves the
 * root and lifts the child. The getters return the child, not the root.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlockPine : BlockBase, IBlock {

	public int height = 1;
	public Vector3 size;
	private float maxScale;
	private float mfX;
	public Vector3 position;
	public Transform MainTransform;
	public float speedForce = 0.0001f;
	public float bounceEdgeHeight = 0.11f;
	private GameObject goMain;

	private void Awake(){
		SetBasics ();
		goMain = transform.Find ("Log").gameObject;
		MainTransform = goMain.transform;
		selfColl = goMain.GetComponent<Collider2D> ();
	}

	public void Initialize(float width , float height, int blockState){
		LoadComponents ();
		goMain.transform.localScale = new Vector2 (width, height);
		numberOfTouched = blockState;
	}

	public void SetPos(float x, float y){
		transform.position = position = new Vector2 (x, y);
		// The child's center goes localScale.y / 200 above floorposition, so a height scale of 300
		// puts it 1.5 units up.
		goMain.transform.position = new Vector2 (goMain.transform.position.x, floorposition + goMain.transform.localScale.y / 200f);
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
		numberOfTouched = numberOfTouched + 1;
		gController.soundManager.PlayRandomSound();
	}
}
