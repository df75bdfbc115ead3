/*
 * Runs a glowing speed-arrow block whose width can change while its height stays as first given.
 * Awake caches Main, its collider and the Animator on the hierarchy root. Initialize records the
 * original size, SetScale resizes Main, and SetPos moves the block and restarts the glow. Touches
 * only count and play a sound.
 */
using UnityEngine;
public class SpeedArrow : BlockBase, IBlock
{
    Animator animator;
    GameObject goMain;
    Vector2 originalSize;
    void Awake()
    {
        SetBasics();
        goMain = transform.Find("Main").gameObject;
        selfColl = goMain.GetComponent<Collider2D>();
        // The Animator is taken from transform.root, the top of the whole hierarchy, not from this
        // object. AlwaysAnimate keeps it running while off screen.
        animator = transform.root.gameObject.GetComponent<Animator>();
        animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;

    }

    /// <summary>
    /// Main is not resized here. It gets its size only through SetScale, which relies on the
    /// originalSize this call stores.
    /// </summary>
    public void Initialize(float width, float height, int blockState)
    {
        LoadComponents();
        originalSize = new Vector2(width, height);
    }

    /// <summary>
    /// The width comes from scale and the height stays at the Initialize height. For example, scale
    /// (3, 5) after an Initialize with height 2 gives Main (3, 2).
    /// </summary>
    public override void SetScale(Vector2 scale)
    {
        goMain.transform.localScale = new Vector2(scale.x, originalSize.y);
    }

    public Vector3 GetSize()
    {
        return selfColl.bounds.size;
    }

    public Transform GetTransform()
    {
        return goMain.transform;
    }

    /// <summary>
    /// Returns this object, while GetTransform returns Main's transform.
    /// </summary>
    public GameObject GetGameObject()
    {
        return gameObject;
    }

    /// <summary>
    /// No floor alignment is done here. Each call restarts GlowArrow at a random normalized time,
    /// so arrows are out of phase.
    /// </summary>
    public void SetPos(float x, float y)
    {
        transform.position = new Vector2(x, y);
        animator.Play("GlowArrow", -1, UnityEngine.Random.Range(0.0f, 1.0f));
    }

    /// <summary>
    /// Any collision counts and plays a random sound; nothing else changes.
    /// </summary>
    public void touchMe(Collision2D coll)
    {
        numberOfTouched += 1;
        gController.soundManager.PlayRandomSound();
    }

    int IBlock.GetBlockWidth()
    {
        return this.GetBlockWidth();
    }

    Flag IBlock.GetFlag()
    {
        return this.GetFlag();
    }

    float IBlock.GetMoveRange()
    {
        return this.GetMoveRange();
    }

    Vector2 IBlock.GetPosition()
    {
        return this.GetPosition();
    }

    GameObject IBlock.GetRootGO()
    {
        return this.GetRootGO();
    }

    int IBlock.GetTouchCount()
    {
        return this.GetTouchCount();
    }

    void IBlock.SetTouchCount(int touchCountParam)
    {
        this.SetTouchCount(touchCountParam);
    }

    Collider2D IBlock.GetCollider()
    {
        return this.GetCollider();
    }

    void IBlock.SetFloorPosition(float fp)
    {
        this.SetFloorPosition(fp);
    }

    void IBlock.SetFlag(Flag f)
    {
        this.SetFlag(f);
    }

    void IBlock.SetType(string type)
    {
        this.SetType(type);
    }

    string IBlock.GetBlockType()
    {
        return this.GetBlockType();
    }

    bool IBlock.GetIsOccurrence()
    {
        return this.GetIsOccurrence();
    }

    bool IBlock.GetTouched()
    {
        return this.GetTouched();
    }

    void IBlock.SetTouched(bool isTouched)
    {
        this.SetTouched(isTouched);
    }

    void IBlock.SetIsOccurrence(bool isOcc)
    {
        this.SetIsOccurrence(isOcc);
    }

    void IBlock.SetMaxHeight(float y)
    {
        this.SetMaxHeight(y);
    }

    void IBlock.SetBlockWidth(int bWidth)
    {
        this.SetBlockWidth(bWidth);
    }

    void IBlock.SetMovementRange(float range)
    {
        this.SetMovementRange(range);
    }

    void IBlock.SetRotationSpeed(float rotateSpeed)
    {
        this.SetRotationSpeed(rotateSpeed);
    }

    void IBlock.IncTouchCount()
    {
        this.IncTouchCount();
    }
}
