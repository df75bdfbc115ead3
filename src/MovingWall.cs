/*
 * A block whose "Main" child contains an animated "wall" object. Initialize scales Main, sets the
 * touch count and starts the "MovingWalls" animation at a random point. SetPos places the root and
 * seats Main on the floor, and each touch counts and plays a random sound. The explicit IBlock
 * members forward to the BlockBase ones.
 */
using UnityEngine;
using UnityEngine.UI;

public class MovingWall : BlockBase, IBlock
{
    GameObject goMain, goWall;
    public Transform MainTransform;
    public Vector3 position;
    private GameObject Drawings;
    private SpriteRenderer DrawingsSR;
    private Animator animator;

    void Awake()
    {
        SetBasics();

        goMain = transform.Find("Main").gameObject;
        MainTransform = goMain.transform;
        selfColl = goMain.GetComponent<Collider2D>();
        goWall = goMain.transform.Find("wall").gameObject;
        // The wall child's Animator drives the motion, not one on the root.
        animator = goWall.GetComponent<Animator>();
    }

    // Use this for initialization
    public void Initialize(float width, float height, int blockState)
    {
        LoadComponents();
        goMain.transform.localScale = new Vector2(width, height);
        // A random normalized start time from 0 to 1 puts each wall at a different point in its
        // cycle.
        animator.Play("MovingWalls", -1, UnityEngine.Random.Range(0f, 1f));
        numberOfTouched = blockState;
    }

    public void SetPos(float x, float y)
    {
        transform.position = position = new Vector2(x, y);
        // Main's y becomes floorposition plus localScale.y/200, so a height of 200 sits 1 above
        // the floor. Main's x is kept.
        goMain.transform.position = new Vector2(goMain.transform.position.x, floorposition + goMain.transform.localScale.y / 200);
    }

    public Vector3 GetSize()
    {
        return selfColl.bounds.size;
    }
    /// <summary>
    /// Returns Main, not the root; IBlock.GetRootGO gives the root.
    /// </summary>
    public GameObject GetGameObject()
    {
        return goMain;
    }

    public Transform GetTransform()
    {
        return MainTransform;
    }

    /// <summary>
    /// Remember to call the increment of blockstate in the slave
    /// </summary>
    /// <param name="coll"></param>
    public void touchMe(Collision2D coll)
    {
        // The count starts from Initialize's blockState and grows by one per touch.
        numberOfTouched += 1;
        gController.soundManager.PlayRandomSound();
    }

    int IBlock.GetBlockWidth()
    {
        return GetBlockWidth();
    }

    Flag IBlock.GetFlag()
    {
        return GetFlag();
    }

    float IBlock.GetMoveRange()
    {
        return GetMoveRange();
    }

    Vector2 IBlock.GetPosition()
    {
        return GetPosition();
    }

    GameObject IBlock.GetRootGO()
    {
        return GetRootGO();
    }

    int IBlock.GetTouchCount()
    {
        return GetTouchCount();
    }

    void IBlock.SetTouchCount(int touchCountParam)
    {
        SetTouchCount(touchCountParam);
    }

    Collider2D IBlock.GetCollider()
    {
        return GetCollider();
    }

    void IBlock.SetFloorPosition(float fp)
    {
        SetFloorPosition(fp);
    }

    void IBlock.SetFlag(Flag f)
    {
        SetFlag(f);
    }

    void IBlock.SetType(string type)
    {
        SetType(type);
    }

    string IBlock.GetBlockType()
    {
        return GetBlockType();
    }

    bool IBlock.GetIsOccurrence()
    {
        return GetIsOccurrence();
    }

    bool IBlock.GetTouched()
    {
        return GetTouched();
    }

    void IBlock.SetTouched(bool isTouched)
    {
        SetTouched(isTouched);
    }

    void IBlock.SetIsOccurrence(bool isOcc)
    {
        SetIsOccurrence(isOcc);
    }

    void IBlock.SetMaxHeight(float y)
    {
        SetMaxHeight(y);
    }

    void IBlock.SetBlockWidth(int bWidth)
    {
        SetBlockWidth(bWidth);
    }

    void IBlock.SetMovementRange(float range)
    {
        SetMovementRange(range);
    }

    void IBlock.SetRotationSpeed(float rotateSpeed)
    {
        SetRotationSpeed(rotateSpeed);
    }

    void IBlock.IncTouchCount()
    {
        IncTouchCount();
    }

}
