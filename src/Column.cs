/*
 * Column block. Awake caches the Main child, its collider, the Animator, a switch child at
 * Main/Column and a Drawings child. Callers then run Initialize to size the block and SetPos to
 * put it on the floor. touchMe counts every hit. The first time the switch child is the one hit,
 * it stops the animation and plays a level-change sound. LightOn keeps that from happening again
 * until the next Initialize.
 */
using UnityEngine;

public class Column : BlockBase, IBlock
{
    private GameObject goMain;
    public Transform MainTransform; 
    public Vector3 position;

    private GameObject Drawings;

    private Transform childSwitch;

    /// <summary>
    /// Set by the first switch hit and cleared only by Initialize.
    /// </summary>
    bool LightOn;

    private Animator animator;

    void Awake()
    {
        SetBasics();

        goMain = transform.Find("Main").gameObject;

        MainTransform = goMain.transform;

        selfColl = goMain.GetComponent<Collider2D>();

        animator = transform.GetComponent<Animator>();

        childSwitch = transform.Find("Main/Column");

        Drawings = transform.Find("Drawings").gameObject;
    }

    public void Initialize(float width, float height, int blockState)
    {
        LoadComponents();

        goMain.transform.localScale = new Vector2(width, height);

        numberOfTouched = blockState;

        // The random normalized start time, from 0 to 1, keeps columns spawned together from
        // animating in step.
        animator.Play("Column", -1, Random.Range(0f, 1f));

        LightOn = false;

        // Drawings get a uniform scale of Main's x scale times 0.008; a width of 250 gives 2 on
        // both axes.
        Drawings.transform.localScale = new Vector2(goMain.transform.localScale.x * 80 / 10000, goMain.transform.localScale.x * 80 / 10000);
    }

    public void SetPos(float x, float y)
    {
        transform.position = position = new Vector2(x, y);

        // Main's y becomes floorposition plus its y scale over 200; with floorposition -3 and
        // height 400 that is -3 + 2 = -1. Initialize must run first, because it sets that scale.
        goMain.transform.position = new Vector2(goMain.transform.position.x, floorposition + goMain.transform.localScale.y / 200);

        // Drawings copy Main's final position, so this must follow the line above.
        Drawings.transform.position = goMain.transform.position;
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

        // The light step runs only when the collision's transform is the Main/Column child and the
        // light is still off.
        if (coll.transform == childSwitch && LightOn == false)
        {
            gController.soundManager.PlayGameSound(gController.soundManager.LevelChange[0], true);

            animator.Play("ColumnStop", -1, 0);
            LightOn = true;
        }
    }

    /// <summary>
    /// The explicit IBlock members from here to the end each forward to the inherited method of the
    /// same name. They are reachable only through an IBlock reference.
    /// </summary>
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
