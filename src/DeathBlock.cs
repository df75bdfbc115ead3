/*
 * Death block. Awake caches the Main child, a Floor child and Main's collider. Initialize scales
 * Main to the given size and stretches Floor to the same width. SetPos moves the root, then stands
 * both Main and Floor on floorposition. touchMe only counts the hit and plays a random sound.
 */
using UnityEngine;

public class DeathBlock : BlockBase, IBlock
{
    private GameObject goMain;
    public Transform MainTransform; 
    public Vector3 position;

    private GameObject Drawings;

    private GameObject Floor;

    bool On;

    void Awake()
    {
        SetBasics();

        goMain = transform.Find("Main").gameObject;

        Floor = transform.Find("Floor").gameObject;

        MainTransform = goMain.transform;

        selfColl = goMain.GetComponent<Collider2D>();
    }

    public void Initialize(float width, float height, int blockState)
    {
        LoadComponents();

        goMain.transform.localScale = new Vector2(width, height);

        numberOfTouched = blockState;

        // Floor always gets a y scale of 200, whatever height is passed.
        Floor.transform.localScale = new Vector2(width, 200);
    }

    public void SetPos(float x, float y)
    {
        transform.position = position = new Vector2(x, y);

        // Main's y is floorposition plus its y scale over 200; with floorposition -2 and height
        // 500 that is 0.5.
        goMain.transform.position = new Vector2(goMain.transform.position.x, floorposition + goMain.transform.localScale.y / 200);

        // With the fixed y scale of 200, Floor's y always ends at floorposition plus 1. It reuses
        // Main's x, so it must come after the line above.
        Floor.transform.position = new Vector2(goMain.transform.position.x, floorposition + Floor.transform.localScale.y / 200);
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
    /// Each explicit IBlock member below forwards to the inherited method of the same name,
    /// reachable only through an IBlock reference.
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
