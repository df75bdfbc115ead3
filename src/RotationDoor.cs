/*
 * A door block: Awake finds the main child and its Bar, and Initialize sizes the main child, sets
 * the Bar to a fixed rotation and stores the touch count. SetPos places the root at the given
 * point and then drops the main child onto the floor. touchMe counts touches and plays a sound
 * without moving the bar. The IBlock members forward to BlockBase.
 */
using UnityEngine;

public class RotationDoor : BlockBase, IBlock
{
    GameObject goMain;
    public Transform MainTransform;
    public Vector3 position;

    GameObject Drawings;
    GameObject Bar;
    bool On;



    void Awake()
    {
        SetBasics();

        goMain = transform.Find("Main").gameObject;
        // The Bar is a child of Main, so it takes on Main's scale.
        Bar = transform.Find("Main/Bar").gameObject;
        MainTransform = goMain.transform;

        selfColl = goMain.GetComponent<Collider2D>();

    }

    public void Initialize(float width, float height, int blockState)
    {
        LoadComponents();

        goMain.transform.localScale = new Vector2(width, height);
        // This sets a world rotation of 90 degrees about z, so every Initialize puts the bar back
        // at the same angle, whatever it was before.
        Bar.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 90.0f);
        // The block state is only stored as the touch count; it does not change how the door
        // looks.
        numberOfTouched = blockState;
    }

    public void SetPos(float x, float y)
    {

        transform.position = position = new Vector2(x, y);


        // The main child's y ignores the y argument and becomes the floor plus scale.y / 200; a
        // height of 200 gives floor + 1.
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
    /// Touches only count and play a sound; the bar's rotation is not changed here.
    /// </summary>
    public void touchMe(Collision2D coll)
    {
        numberOfTouched++;
        gController.soundManager.PlayRandomSound();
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
