/*
 * Runs a block whose child sprite pulses its x scale until the block has been touched twice. The
 * second touch recolours the child and moves it to layer 0, and later touches only play the last
 * sound. Awake caches the parts, Start finds the BlockMachine, and Initialize resets colour,
 * layer, facing and touch state. Update calls FixTransform only while the block's x lies inside
 * the BlockMachine update window, and FixTransform also pins goMain to the floor.
 */
using UnityEngine;
using System;

public class BlockAngle : BlockBase, IBlock {
	#region declarations

	public int height = 1;
	public float speedForce = 0.0001f;
	public Vector3 size;

	float maxScale;
	float mfX;
	
	/// <summary>
	/// Mirrors the last point given to SetPos.
	/// </summary>
	public Vector3 position;
	public int counterblack;    
	public GameObject child;
	SpriteRenderer childRenderer;
	GameObject goMain;
	
	public Transform MainTransform; //tranform of the mainObj of the Block
		
	/// <summary>
	/// Divisor of Time.time in the pulse, picked from 500 to 999, so a larger value pulses more
	/// slowly.
	/// </summary>
	int Speed;
	
	BlockMachine bm;
			
	public Color TouchedColor;
	Color BaseColor;

	#endregion

	#region setup
	void Awake () {
		SetBasics();
		
		goMain = transform.Find("Main").gameObject;
        MainTransform = goMain.transform;

        selfColl = goMain.GetComponent<Collider2D>();

        child = goMain.transform.GetChild(0).gameObject;
        childRenderer = child.GetComponent<SpriteRenderer>();

        // Captured once so Initialize can undo TouchedColor when the block is reused.
        BaseColor = childRenderer.color;
	}//awake
	
	void Start () {
		bm = GameObject.Find ("BlockMachine").GetComponent<BlockMachine> ();
	}//start
	public void Initialize (float width, float height, int blockState) {

        LoadComponents();

        goMain.transform.localScale = new Vector2(width, height);

        Speed = UnityEngine.Random.Range(500, 1000);
		
		// Overwritten with the plain x on every FixTransform call.
		mfX = transform.position.x - goMain.transform.localScale.x / 2;
		
		childRenderer.color = BaseColor;

		numberOfTouched = blockState;
		
		// Resets to layer 8 each time, because the second touch moves the child to layer 0.
		child.layer = 8;			
		Debug.Log (child.layer);

		// Normalises to a positive x scale first. State 0 then mirrors the block and starts the
		// count at 1, so the first touch reaches case 2. For example, blockState 0 gives count 1,
		// and one touch makes it 2, which recolours the child.
		if (transform.localScale.x < 0) {
			transform.localScale = new Vector2(transform.localScale.x * -1, transform.localScale.y);

		}

		switch (numberOfTouched) {
		case 0:
			transform.localScale = new Vector2(transform.localScale.x * -1, transform.localScale.y);
			
			numberOfTouched = 1;
			break;
		}//switch touched
	}//initialize
	#endregion
	
	#region public methods of interest	
    public Vector3 GetSize() {
		return (selfColl.bounds.size);
    }//getter
	
	public GameObject GetGameObject () {
		return (goMain);
	}//getter
    public void SetPos(float x, float y) {
        transform.position = position = new Vector2(x, y);
        FixTransform();
    }//setter
	
	public Transform GetTransform () {
		return (MainTransform);
	}//getter
    public void touchMe(Collision2D coll) {

        //animutations for touching the block

        numberOfTouched += 1;
        switch (numberOfTouched) {
            case 1:
                gController.soundManager.PlayRandomSound();
				gController.soundManager.PlayPlusOneSound();//plus one sound plays on top of the random sound
                break;

            case 2:
                childRenderer.color = TouchedColor;
                child.layer = 0;
                gController.soundManager.PlayRandomSound();
				gController.soundManager.PlayPlusOneSound();//plus one sound plays on top of the random sound

                break;
            default:
                gController.soundManager.PlayLastSound();
                break;
        }

    }//touchMe
	
    // Update is called once per frame
    void Update() {
		// Outside the window from blockStartUpdate.x to blockEndUpdate.x, the block skips both the
		// pulse and the floor pinning.
		if (transform.position.x < bm.blockStartUpdate.x || transform.position.x > bm.blockEndUpdate.x) {
			return;
		} else {
			//allow update
			FixTransform();
		}//else allow update
    }//update
	
	void FixTransform () {
		if (numberOfTouched < 2) {
			// The x scale swings between 0 and half the child's y scale. With y scale 2 and Speed
			// 500, x rises from 0 to 1 over 500 seconds.
			child.transform.localScale = new Vector3 (Mathf.PingPong (Time.time / Speed, child.transform.localScale.y / 2),
			                                          child.transform.localScale.y,
			                                          0.0f);
		}//if

		mfX = transform.position.x;
		// Lifts goMain above floorposition by its y scale / 200, so a y scale of 100 puts it 0.5
		// up.
		goMain.transform.position = new Vector2 (mfX, floorposition + (goMain.transform.localScale.y / 200));
	}//fixTransform
	
	#endregion

    #region IBlock region
    /// <summary>
    /// These explicit IBlock members only forward to the BlockBase methods of the same name.
    /// </summary>
    int IBlock.GetBlockWidth() {
        return GetBlockWidth();
    }
    Flag IBlock.GetFlag() {
        return GetFlag();
    }
    float IBlock.GetMoveRange() {
        return GetMoveRange();
    }
    Vector2 IBlock.GetPosition() {
        return GetPosition();
    }
    GameObject IBlock.GetRootGO() {
        return GetRootGO();
    }
    int IBlock.GetTouchCount() {
        return GetTouchCount();
    }
    void IBlock.SetTouchCount(int touchCountParam) {
        SetTouchCount(touchCountParam);
    }
    Collider2D IBlock.GetCollider() {
        return GetCollider();
    }
    void IBlock.SetFloorPosition(float fp) {
        SetFloorPosition(fp);
    }
    void IBlock.SetFlag(Flag f) {
        SetFlag(f);
    }
    void IBlock.SetType(string type) {
        SetType(type);
    }
    string IBlock.GetBlockType() {
        return GetBlockType();
    }
    bool IBlock.GetIsOccurrence() {
        return GetIsOccurrence();
    }
    bool IBlock.GetTouched() {
        return GetTouched();
    }
    void IBlock.SetTouched(bool isTouched) {
        SetTouched(isTouched);
    }
    void IBlock.SetIsOccurrence(bool isOcc) {
        SetIsOccurrence(isOcc);
    }
    void IBlock.SetMaxHeight(float y) {
        SetMaxHeight(y);
    }
    void IBlock.SetBlockWidth(int bWidth) {
        SetBlockWidth(bWidth);
    }
    void IBlock.SetMovementRange(float range) {
        SetMovementRange(range);
    }
    void IBlock.SetRotationSpeed(float rotateSpeed) {
        SetRotationSpeed(rotateSpeed);
    }
    void IBlock.IncTouchCount() {
        IncTouchCount();
    }
    #endregion

   
}//BlockAngle
