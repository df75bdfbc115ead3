/*
 * Sets up a lava block on a "Main" child. Awake runs the inherited SetBasics and caches Main and
 * its collider. Initialize scales Main and seeds the touch counter from blockState, and SetPos
 * moves the root and rests Main on the floor height. Each touch counts up and plays a random
 * sound, and the IBlock members call BlockBase through base.
 */
using UnityEngine;

public class Lava : BlockBase, IBlock
{
    [HideInInspector]
    private GameObject goMain;
    [HideInInspector]
    public Transform MainTransform;
    public Vector3 position;

    GameObject Drawings;

    void Awake()
    {
        SetBasics();
        goMain = transform.Find("Main").gameObject;
        MainTransform = goMain.transform;
        // selfColl is taken from Main, so GetSize reports Main's world-space bounds, which already
        // include its scale.
        selfColl = goMain.GetComponent<Collider2D>();
    }

    public void Initialize(float width, float height, int blockState)
    {
        LoadComponents();
        goMain.transform.localScale = new Vector2(width, height);

        // The counter starts at blockState instead of zero.
        numberOfTouched = blockState;
    }

    public void SetPos(float x, float y)
    {
        transform.position = position = new Vector2(x, y);
        // Main's x has already followed the root. Its y is floorposition + scaleY / 200, so a
        // height of 50 rests it at floorposition + 0.25.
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
    }

    /// <summary>
    /// Explicit IBlock members, reachable only through an IBlock reference; each forwards to the
    /// same-named BlockBase method.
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
