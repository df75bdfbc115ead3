/*
 * Colors a block and its child drawings, eyes and teeth from a palette entry picked by its state,
 * and keeps the eyes' proportions under the body's scale. On touch it plays sounds and an
 * animation and pushes the sun upward. Awake looks up every renderer by child path once, so
 * Initialize and SetPos depend on those children existing.
 */
using UnityEngine;
using System;

public class ColoredBlock : BlockBase, IBlock {

	public Vector3 position;
	public Transform MainTransform;
	/// <summary>
	/// Indexed by blockState in Initialize, so it needs an entry for every state passed in.
	/// </summary>
	public BlockColor[] BlockColors;
	public Color EyeColor;
	private GameObject goMain, goLeftEye, goRightEye; 
	private BlockColor CurrentColor;

	Animator animator;

	SpriteRenderer MainColorSR;
	SpriteRenderer Drawing1SR, Drawing2SR,Drawing3SR,Drawing4SR;

	SpriteRenderer LeftEye, RightEye, inLeftEye, inRightEye;
	SpriteRenderer UnderLeft, UnderRight;
	SpriteRenderer Theeth1, Theeth2, Theeth3;

	SpriteRenderer TopRight, TopLeft;

	private void Awake(){
		SetBasics ();

		goMain = transform.Find ("Main").gameObject;

		MainTransform = goMain.transform;
		selfColl = goMain.GetComponent<Collider2D> ();
		MainColorSR = goMain.GetComponent<SpriteRenderer>();
		Drawing1SR = goMain.transform.Find("Drawing1").gameObject.GetComponent<SpriteRenderer>();
		Drawing2SR = goMain.transform.Find("Drawing2").gameObject.GetComponent<SpriteRenderer>();
		Drawing3SR = goMain.transform.Find("Drawing3").gameObject.GetComponent<SpriteRenderer>();
		Drawing4SR = goMain.transform.Find("Drawing4").gameObject.GetComponent<SpriteRenderer>();
		
		goLeftEye = goMain.transform.Find ("LeftEye").gameObject;
		goRightEye = goMain.transform.Find ("RightEye").gameObject;

		animator = goMain.GetComponent<Animator> ();

		LeftEye = goLeftEye.GetComponent<SpriteRenderer> ();
		RightEye = goRightEye.GetComponent<SpriteRenderer> ();
		UnderLeft = goMain.transform.Find ("LeftEye/inLeft/UnderLeft").gameObject.GetComponent<SpriteRenderer>();
		UnderRight = goMain.transform.Find ("RightEye/inRight/UnderRight").gameObject.GetComponent<SpriteRenderer>();

		inLeftEye = goMain.transform.Find ("LeftEye/inLeft").gameObject.GetComponent<SpriteRenderer>();
		inRightEye =goMain.transform.Find ("RightEye/inRight").gameObject.GetComponent<SpriteRenderer>();

		Theeth1 = goMain.transform.Find("Theeth1").gameObject.GetComponent<SpriteRenderer>();
		Theeth2 = goMain.transform.Find("Theeth2").gameObject.GetComponent<SpriteRenderer>();
		Theeth3 = goMain.transform.Find("Theeth3").gameObject.GetComponent<SpriteRenderer>();
	}
	
	public void Initialize(float width , float height, int blockState){

		LoadComponents ();
		goMain.transform.localScale = new Vector2 (width, height);
		numberOfTouched = blockState;
		// Drawings 1 and 3 share BlockDrawing1, and drawings 2 and 4 share BlockDrawing2. The eyes
		// and teeth take the base color, and the under-eye parts take BlockDrawing1.
		MainColorSR.color = BlockColors [numberOfTouched].BlockColorBase;
		Drawing1SR.color = BlockColors [numberOfTouched].BlockDrawing1;
		Drawing2SR.color = BlockColors [numberOfTouched].BlockDrawing2;
		Drawing3SR.color = BlockColors [numberOfTouched].BlockDrawing1;
		Drawing4SR.color = BlockColors [numberOfTouched].BlockDrawing2;

		LeftEye.color = BlockColors [numberOfTouched].BlockColorBase;
		RightEye.color = BlockColors [numberOfTouched].BlockColorBase;
		UnderLeft.color = BlockColors [numberOfTouched].BlockDrawing1;
		UnderRight.color = BlockColors [numberOfTouched].BlockDrawing1;
		inLeftEye.color = BlockColors [numberOfTouched].BlockColorBase;
		inRightEye.color = BlockColors [numberOfTouched].BlockColorBase;

		Theeth1.color = BlockColors [numberOfTouched].BlockColorBase;
		Theeth2.color = BlockColors [numberOfTouched].BlockColorBase;
		Theeth3.color = BlockColors [numberOfTouched].BlockColorBase;
	}

	public void SetPos(float x, float y){
		transform.position = position = new Vector2 (x, y);
		goMain.transform.position = new Vector2 (goMain.transform.position.x, floorposition + goMain.transform.localScale.y / 200f);
		// The eye's y scale becomes its x scale times the body's width-to-height ratio, so both
		// axes match in world space. A 200 by 100 body with an eye x of 0.5 gives an eye y of 1.0,
		// and 0.5×200 equals 1.0×100.
		LeftEye.transform.localScale = new Vector2 (LeftEye.transform.localScale.x, LeftEye.transform.localScale.x * (goMain.transform.localScale.x / goMain.transform.localScale.y)) ;
		RightEye.transform.localScale = new Vector2 (RightEye.transform.localScale.x, RightEye.transform.localScale.x * (goMain.transform.localScale.x / goMain.transform.localScale.y));	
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

		// While the touch animation is current on layer 0, a further touch skips the extra sound,
		// the animation restart and the push.
		if (!animator.GetCurrentAnimatorStateInfo(0).IsName ("ColoredBlocktouch")) {
			// The integer Range gives 0 to 9, so ColoredBlockSounds needs at least ten entries.
			gController.soundManager.PlayGameSound(gController.soundManager.ColoredBlockSounds[UnityEngine.Random.Range(0, 10)], true);
			// A normalized time of 1 starts the state at its end rather than its beginning.
			animator.Play("ColoredBlocktouch", -1, 1f);
			// Rotating (1,0) by 90° about z gives (0,1), so the force points straight up. Its size
			// is the width scale / 10, for example 20 for a scale of 200.
			gController.sun.rb.AddForce((Quaternion.AngleAxis(90, Vector3.forward) * new Vector2(1,0)).normalized * goMain.transform.localScale.x / 10);
		}
	}
}
