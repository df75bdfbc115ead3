/*
 * A red triangle block: Awake caches the "redblock" child, its collider and the root Animator;
 * Initialize then sizes that child, scales the Drawings child to match and picks an animation pose
 * from the stored touch count. SetPos places the block on its floor, and touchMe advances the
 * touch count, flipping the triangle up on the first touch. The explicit IBlock members forward to
 * the BlockBase methods of the same name, so callers see the same state through either type. Awake
 * must run before Initialize, or the cached objects are still null.
 */
using UnityEngine;

public class RedBlock : BlockBase, IBlock
{
    //Component
    private float maxScale;
    private float speedscaleBlock;

    public Vector3 position;

    Animator animator;
    Transform WindowBlock;
    GameObject WindowBlockOB;
    GameObject goMain;
    public Transform MainTransform;
    GameObject Drawings;

    void Awake()
    {
        SetBasics();

        // Needs a child named "redblock"; if it is missing, Find returns null and reading
        // gameObject throws.
        goMain = transform.Find("redblock").gameObject;
        MainTransform = goMain.transform;

        // The Animator is taken from the root object, not from the main child.
        animator = gameObject.GetComponent<Animator>();

        // Taking the collider from the main child makes GetSize report the scaled triangle's
        // bounds.
        selfColl = goMain.GetComponent<Collider2D>();

        Drawings = transform.Find("Drawings").gameObject;
    }

    public void Initialize(float width, float height, int blockState)
    {
        LoadComponents();

        goMain.transform.localScale = new Vector2(width, height);

        // Both axes use the width only, so Drawings stay square whatever the height; for example
        // width 250 gives 250 * 80 / 10000 = 2.
        Drawings.transform.localScale = new Vector2(goMain.transform.localScale.x * 80 / 10000, goMain.transform.localScale.x * 80 / 10000);

        // The caller's block state becomes the touch count, so a block can start already touched.
        numberOfTouched = blockState;

        // Only 0 and 1 choose a pose; any other count leaves the Animator playing what it already
        // had.
        switch (numberOfTouched)
        {
            case 0: animator.Play("RedTriangleBase", -1, 0); break;
            case 1: animator.Play("RedTriangleUp", -1, 0); break;
        }

    }


    public void SetPos(float x, float y)
    {

        // Unlike the other blocks, this moves the root itself and adds the floor offset to y,
        // keeping the position field in step.
        transform.position = position = new Vector2(x, y + floorposition);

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
    /// Starting from 0, the first touch makes the count 1 and plays the up pose with the extra
    /// sound; a block initialized with state 1 goes to 2 and only plays the random sound.
    /// </summary>
    public void touchMe(Collision2D coll)
    {
        numberOfTouched++;

        switch (numberOfTouched)
        {
            case 1:
                animator.Play("RedTriangleUp", -1, 0);

                gController.soundManager.PlayRandomSound();
                gController.soundManager.PlayBlackBlock(0);
                break;
            default:
                gController.soundManager.PlayRandomSound();
                break;

        }


    }

    /// <summary>
    /// Each explicit IBlock member forwards to the BlockBase method of the same name.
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
}
