/*
 * Works like the other single-body blocks, but the body is the "Main" child. Initialize scales it
 * and stores blockState as the touch count, and the getters return that child.
 */
using UnityEngine;

public class ClimbBlock : BlockBase, IBlock {
	
	public Vector3 position;
	public Transform MainTransform;
	private GameObject goMain;
	
	
	private void Awake(){
		SetBasics ();
		
		goMain = transform.Find ("Main").gameObject;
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
		// The child's center goes localScale.y / 200 above floorposition, for example 1 unit for a
		// height scale of 200.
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
