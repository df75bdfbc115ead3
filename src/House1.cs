/*
 * Runs a house-shaped block. Awake caches the "Log" body with its collider and its "stack" and
 * "Door" children. Initialize sizes the body and the door, SetPos seats the body on the floor
 * height, and touchMe counts hits and awards the house when the stack child is struck. Initialize
 * must run before touchMe, because it hides the door marker whose active state records the award.
 * The IBlock members only forward to BlockBase.
 */
using UnityEngine;
using SmartLocalization;

// Behavior of Block
public class House1 : BlockBase, IBlock
{
    public int height = 1;
    public float speedForce = 0.0001f;
    public float bounceEdgeHeight = 0.11f;
    public Vector3 size;

    [HideInInspector]
    private float maxScale;
    [HideInInspector]
    private float mfX;

    public Vector3 position;

    [HideInInspector]
    private GameObject goMain;

    private Transform stack;
    private Transform door;
    [HideInInspector]
    public Transform MainTransform;

    void Awake()
    {
        // The child paths are fixed: if "Log" is missing, Find returns null and .gameObject throws
        // here.
        goMain = this.transform.Find("Log").gameObject;
        MainTransform = goMain.transform;
        stack = transform.Find("Log/stack");

        selfColl = goMain.GetComponent<Collider2D>();
        door = transform.Find("Log/Door");
        SetBasics();
    }

    public void Initialize(float width, float height, int blockState)
    {
        LoadComponents();
        goMain.transform.localScale = new Vector2(width, height);

        float scaleX = goMain.transform.localScale.x;
        float scaleY = goMain.transform.localScale.y;
        // Door sits under Log, so its world size is its local scale times Log's. With width 200
        // and height 100, ratio is 2, door scale is (0.1, 0.2) and its world size is (20, 20),
        // square whatever the body's shape. Height must be non-zero.
        float ratio = scaleX / scaleY;
        door.localScale = new Vector2(0.1f, 0.1f * ratio);
        // Child 0 is the marker that touchMe checks, so hiding it here lets a reused block award
        // once more.
        door.GetChild(0).gameObject.SetActive(false);
        numberOfTouched = blockState;
    }

    public void SetPos(float x, float y)
    {
        transform.position = position = new Vector2(x, y);
        // This runs after the root moves, so Log's x is already the new world x. Its y becomes
        // floorposition + scaleY / 200, so a height of 100 gives floorposition + 0.5.
        goMain.transform.position = new Vector2(goMain.transform.position.x, floorposition + (goMain.transform.localScale.y / 200f));
    }

    public Vector3 GetSize()
    {
        return selfColl.bounds.size;
    }

    public GameObject GetGameObject()
    {
        return goMain;
    }

    public Transform GetTransform()
    {
        return MainTransform;
    }

    public void touchMe(Collision2D coll)
    {
        numberOfTouched += 1;
        gController.soundManager.PlayRandomSound();
        // Only the stack child scores, and only while the marker is hidden. Showing it makes later
        // hits skip this branch, so houseCount grows by one per Initialize.
        if (coll.transform == stack && !door.GetChild(0).gameObject.activeSelf)
        {
            door.GetChild(0).gameObject.SetActive(true);
            gController.soundManager.PlayPlusOneSound();
            Stats.houseCount++;
            Stats.Report25House();
            Stats.Report50House();
        }
    }

    /// <summary>
    /// IBlock members are explicit, so they can only be reached through an IBlock reference, and
    /// each calls the BlockBase method of the same name.
    /// </summary>
    int IBlock.GetBlockWidth()
    {
        return base.GetBlockWidth();
    }

    Flag IBlock.GetFlag()
    {
        return base.GetFlag();
    }

    float IBlock.GetMoveRange()
    {
        return base.GetMoveRange();
    }

    Vector2 IBlock.GetPosition()
    {
        return base.GetPosition();
    }

    GameObject IBlock.GetRootGO()
    {
        return base.GetRootGO();
    }

    int IBlock.GetTouchCount()
    {
        return base.GetTouchCount();
    }

    void IBlock.SetTouchCount(int touchCountParam)
    {
        base.SetTouchCount(touchCountParam);
    }

    Collider2D IBlock.GetCollider()
    {
        return base.GetCollider();
    }

    void IBlock.SetFloorPosition(float fp)
    {
        base.SetFloorPosition(fp);
    }

    void IBlock.SetFlag(Flag f)
    {
        base.SetFlag(f);
    }

    void IBlock.SetType(string type)
    {
        base.SetType(type);
    }

    string IBlock.GetBlockType()
    {
        return base.GetBlockType();
    }

    bool IBlock.GetIsOccurrence()
    {
        return base.GetIsOccurrence();
    }

    bool IBlock.GetTouched()
    {
        return base.GetTouched();
    }

    void IBlock.SetTouched(bool isTouched)
    {
        base.SetTouched(isTouched);
    }

    void IBlock.SetIsOccurrence(bool isOcc)
    {
        base.SetIsOccurrence(isOcc);
    }

    void IBlock.SetMaxHeight(float y)
    {
        base.SetMaxHeight(y);
    }

    void IBlock.SetBlockWidth(int bWidth)
    {
        base.SetBlockWidth(bWidth);
    }

    void IBlock.SetMovementRange(float range)
    {
        base.SetMovementRange(range);
    }

    void IBlock.SetRotationSpeed(float rotateSpeed)
    {
        base.SetRotationSpeed(rotateSpeed);
    }

    void IBlock.IncTouchCount()
    {
        base.IncTouchCount();
    }
}
