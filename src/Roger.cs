/*
 * A block with four switch children under Main. Each switch plays its own animation and sounds the
 * first time a collision reports it, and it stays latched until the next Initialize. Initialize
 * resets the latches, returns to "RogerIdle" and mirrors the block when the state is 1. SetPos
 * places the root, then drops the main child onto the floor. The IBlock members forward to
 * BlockBase.
 */
using UnityEngine;

public class Roger : BlockBase, IBlock
{
    GameObject goMain;
    public Transform MainTransform;

    public Vector3 position;
    GameObject Drawings;
    Animator animator;

    Transform childSwitch;
    Transform childSwitch1;
    Transform childSwitch2;
    Transform childSwitch3;

    /// <summary>
    /// There is one latch per switch child, so hitting the same switch again does not replay its
    /// animation or sounds.
    /// </summary>
    bool On = false;
    bool On1 = false;
    bool On2 = false;
    bool On3 = false;

    void Awake()
    {
        SetBasics();

        goMain = transform.Find("Main").gameObject;
        MainTransform = goMain.transform;

        selfColl = goMain.GetComponent<Collider2D>();

        childSwitch = transform.Find("Main/Switch");
        childSwitch1 = transform.Find("Main/Switch1");
        childSwitch2 = transform.Find("Main/Switch2");
        childSwitch3 = transform.Find("Main/Switch3");

        // The Animator is taken from the root, so the switch animations play there.
        animator = gameObject.GetComponent<Animator>();


    }

    public void Initialize(float width, float height, int blockState)
    {
        // Clearing all four latches and playing idle from time 0 makes a re-initialized block
        // start with every switch unhit.
        On = false;
        On1 = false;
        On2 = false;
        On3 = false;
        animator.Play("RogerIdle", -1, 0);
        LoadComponents();

        goMain.transform.localScale = new Vector2(width, height);
        numberOfTouched = blockState;

        // State 1 negates the x scale to mirror the block, so width 150 becomes -150; any other
        // state leaves it unmirrored.
        switch (numberOfTouched)
        {
            case 0: break;
            case 1: goMain.transform.localScale = new Vector2(goMain.transform.localScale.x * -1, goMain.transform.localScale.y); break;//flip in x

        }

    }

    public void SetPos(float x, float y)
    {

        transform.position = position = new Vector2(x, y);


        // The main child's y is the floor plus scale.y / 200 (height 100 gives floor + 0.5); the
        // mirrored x scale does not affect it.
        goMain.transform.position = new Vector2(goMain.transform.position.x, floorposition + goMain.transform.localScale.y / 200);

    }

    public Vector3 GetSize()
    {
        return (selfColl.bounds.size);
    }

    public GameObject GetGameObject()
    {

        return goMain;
    }

    public Transform GetTransform()
    {

        return MainTransform;
    }

    /// <summary>
    /// Every touch is counted and plays the random sound, whichever part was hit.
    /// </summary>
    public void touchMe(Collision2D coll)
    {
        numberOfTouched++;
        gController.soundManager.PlayRandomSound();

        // These four checks are separate ifs, not else-ifs, but one transform can match at most
        // one switch. Each branch fires only when coll.transform is that switch child and its
        // latch is still off.
        if (coll.transform == childSwitch && !On)
        {
            On = true;
            gController.soundManager.PlayPlusOneSound();
            // Each switch plays its own state from the start, replacing whatever the Animator was
            // playing, so the latest switch hit decides the visible animation.
            animator.Play("Roger", -1, 0);
            gController.soundManager.PlayChurchSound();
        }
        if (coll.transform == childSwitch1 && !On1)
        {
            On1 = true;
            gController.soundManager.PlayPlusOneSound();
            animator.Play("Roger1", -1, 0);
            gController.soundManager.PlayChurchSound();
        }
        if (coll.transform == childSwitch2 && !On2)
        {
            On2 = true;
            gController.soundManager.PlayPlusOneSound();
            animator.Play("Roger2", -1, 0);
            gController.soundManager.PlayChurchSound();
        }
        if (coll.transform == childSwitch3 && !On3)
        {
            On3 = true;
            gController.soundManager.PlayPlusOneSound();
            animator.Play("Roger3", -1, 0);
            gController.soundManager.PlayChurchSound();
        }


    }

    #region IBlock implementation

    /// <summary>
    /// The explicit IBlock members forward to BlockBase unchanged.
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

    UnityEngine.GameObject IBlock.GetRootGO()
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





    #endregion

}
