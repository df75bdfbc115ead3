using UnityEngine;

/// <summary>
/// Shared block state. numberOfTouched is the touch state; touchCount is a separate counter driven
/// by IncTouchCount.
/// </summary>
public class BlockBase : MonoBehaviour {
    #region static declarations
	
    protected Flag flag;
    protected int numberOfTouched;
    int touchCount;
	protected Collider2D selfColl;
	
	//for floor bounce max min positions
	protected float floorPositionVisible = -3.8f; // visiual slope point of the floor measured 
	
    protected float rotationSpeed;
    protected float floorposition;
    protected int widthInBlocks;

    protected float maxHeight;
    protected GameObject childItem;
    protected float moveRange;
	protected float moveMinY; //for bounce min position
	protected float moveMaxY; //for bounce max position
    protected string blockType;
    protected bool isOccurrence;
    public GameController gController;
    bool touched;

    #endregion

    #region setup
    public virtual void LoadComponents() {
        // Only touchCount is reset here; each block type sets numberOfTouched itself.
        SetTouchCount(0);
    }
    public void SetFloorPosition(float fp) {
        floorposition = fp;
    }
    public void SetBasics()
    {
    }

    #endregion

    #region setters & getters 
    public void SetFlag(Flag f) {
        flag = f;
    }
    public void SetBlockWidth(int bWidth) {
        widthInBlocks = bWidth;
    }
    public void SetType(string bType) {
        blockType = bType;
    }

    public GameObject GetRootGO() {
        return gameObject;
    }


    public string GetBlockType() {
        return blockType;
    }
    public bool GetIsOccurrence() {
        return isOccurrence;
    }
    public void SetIsOccurrence(bool isOcc) {
        isOccurrence = isOcc;
    }
    public void SetMovementRange(float range) {
        moveRange = range;
    }
    public bool GetTouched() {
        return touched;
    }
    public void SetTouched(bool isTouched) {
        touched = isTouched;
    }

    public int GetBlockWidth() {
        return widthInBlocks;
    }
    public Vector2 GetPosition() {
        return (Vector2)transform.position;
    }
    public Flag GetFlag() {
        return flag;
    }
	public virtual float GetHeight () {
		return (selfColl.bounds.size.y);
	}//getter
	
    public float GetMoveRange() {
        return moveRange;
    }
    public virtual void AddChildItem(GameObject go) {

    } // set the parent for children
    public int GetNumberOfTouched() {
        return numberOfTouched;
    }
    public Collider2D GetCollider() {
        return selfColl;
    }

    public int GetTouchCount() {
        return touchCount;
    }
    public void SetTouchCount(int touchCountParam) {
        touchCount = touchCountParam;
    }
    public void SetPosX(float x) {
        transform.position = new Vector2(x, transform.position.y);
    }
    public void SetMaxHeight(float y) {
		
		maxHeight = y;		
		
		//calc moveMaxY if y is the true highest point of a movement
		if (selfColl != null){
			// Keeps the collider top at or below y. Block.SetPos overwrites moveMaxY, so this only
			// lasts if called after SetPos. It is skipped until selfColl is assigned.
			moveMaxY = Mathf.Min (y - (selfColl.bounds.size.y / 2), moveMaxY);
		}//if
		
	}//setter

    public void IncTouchCount() {
        touchCount++;
    }
    public void SetRotationSpeed(float rotateSpeed) {
        rotationSpeed = rotateSpeed;
    }


    public virtual void SetScale(Vector2 blockScale) {
    }
    public virtual void Remove() {
        if (flag != null)
        {
            // The base destroys the flag; Block overrides this to return it to the pool instead.
            Destroy(flag.gameObject);
        }
    }
    #endregion


}//BlockBase

public class BlockOccurence {
    #region static declarations
    public LevelRandoms lr;
    public float position; // just to keep the position of the level so it doesn't occur more than once
    #endregion
}//block occurence

public class BlockFloatingOccurence {
    #region static declarations
    public LevelFloatingRandoms lr;
    public float position; // just to keep the position of the level so it doesn't occur more than once
    #endregion
}//blockfloatingoccurence
