/*
 * Sets up an animated block whose visible, colliding part is a child named Main, while the root
 * object carries the block's position. Awake caches that child's transform, collider and animator.
 * Initialize then sizes the child and seeds the touch count, and SetPos places the root and lifts
 * the child above the floor by an amount taken from the child's scale. The IBlock members each
 * forward to a base-class method of the same name.
 */
using UnityEngine;

public class SqueezBlock : BlockBase, IBlock{

    /// <summary>
    /// Root position last set by SetPos; z is 0 because it is built from a Vector2.
    /// </summary>
    public Vector3 position;

    private GameObject goMain;
    public Transform MainTransform;
    private Animator animator;

    /// <summary>
    /// Initialize and SetPos both read goMain, so a child named Main must exist; otherwise Find
    /// returns null and reading gameObject throws.
    /// </summary>
    void Awake()
    {
        SetBasics();
        this.goMain = transform.Find("Main").gameObject;
        this.MainTransform = goMain.transform;
        this.selfColl = goMain.GetComponent<Collider2D>();

        this.animator = goMain.GetComponent<Animator>();
        this.animator.cullingMode = AnimatorCullingMode.CullCompletely;
        // Each block starts the same clip at a random normalized time between 0 and 1, so
        // neighbouring blocks are not in step.
        animator.Play("SqueezBlock", -1, Random.Range(0.0f, 1.0f));
    }


    public void Initialize(float width, float height,int blockState)
    {
        LoadComponents();
        goMain.transform.localScale = new Vector2(width, height);
        // This copies the x scale into y, so the final scale is (width, width): width 2 and height
        // 5 end as (2, 2).
        this.MainTransform.localScale = new Vector2(this.MainTransform.localScale.x, this.MainTransform.localScale.x);
        // blockState seeds the touch count that touchMe later increments.
        this.numberOfTouched = blockState;
    }

    public void SetPos(float x, float y)
    {
        // Moving the root first carries the child with it. The child keeps that new x and gets y =
        // floorposition + y scale / 200, so floor 1 and scale y 50 give 1.25. Call this after
        // Initialize, since the lift depends on the scale set there.
        this.transform.position = position = new Vector2(x, y);
        this.goMain.transform.position = new Vector2(goMain.transform.position.x,
            floorposition + goMain.transform.localScale.y / 200);
    }

    public Vector3 GetSize()
    {
        // World-space bounds of the Main child's collider, so the size follows the scale set in
        // Initialize.
        return this.selfColl.bounds.size;
    }
    public GameObject GetGameObject()
    {
        // Returns the Main child, not the root object that SetPos moves.
        return this.goMain;
    }
    public Transform GetTransform()
    {
        return this.MainTransform;
    }

    public void touchMe(Collision2D coll)
    {
        // Adds one to the count seeded by Initialize and plays a random sound through the
        // controller.
        this.numberOfTouched++;
        this.gController.soundManager.PlayRandomSound();
    }
    #region IBlock
    /// <summary>
    /// Explicit members, reachable only through an IBlock reference.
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
    #endregion
}
