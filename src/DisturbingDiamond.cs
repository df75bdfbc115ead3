/*
 * Diamond block that, unlike the floor-standing blocks, is sized through SetScale and placed by
 * moving only its root. Awake caches the Main child and its collider, and Initialize recentres
 * Main under the root. The block ignores collisions: touchMe does nothing, so hits are neither
 * counted nor sounded.
 */
using UnityEngine;

public class DisturbingDiamond : BlockBase, IBlock
{
    private GameObject goMain;
    public Transform MainTransform;
    public Vector3 position;

    private Vector2 originalSize;

    void Awake()
    {
        SetBasics();

        goMain = transform.Find("Main").gameObject;

        selfColl = goMain.GetComponent<Collider2D>();
    }

    /// <summary>
    /// Initialize leaves the touch count and Main's scale as they were; only SetScale changes the
    /// scale.
    /// </summary>
    public void Initialize(float width, float height, int blockState)
    {
        LoadComponents();

        // Initialize records the requested width and height here.
        originalSize = new Vector2(width, height);

        // Recentres Main on the root, so SetPos alone decides where the diamond appears.
        goMain.transform.localPosition = new Vector2(0, 0);
    }

    public override void SetScale(Vector2 scale)
    {
        // The scale is always uniform at 90% of scale.x, and scale.y is ignored: (2, 5) becomes
        // (1.8, 1.8).
        goMain.transform.localScale = new Vector2(scale.x * 0.9f, scale.x * 0.9f);
    }

    public Vector3 GetSize()
    {
        return selfColl.bounds.size;
    }

    public Transform GetTransform()
    {
        // The Main child's transform is returned directly, because Awake leaves MainTransform
        // unset here.
        return goMain.transform;
    }

    public GameObject GetGameObject()
    {
        // Returns the root object, whereas the other blocks return their Main child.
        return gameObject;
    }

    public void SetPos(float x, float y)
    {
        // There is no floor alignment; the root is placed exactly at (x, y).
        transform.position = new Vector2(x, y);
    }

    public void touchMe(Collision2D coll)
    {
        
    }

    /// <summary>
    /// Each explicit IBlock member below forwards to the inherited method of the same name.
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
