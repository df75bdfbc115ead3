/*
 * Places a light-beam block made of a "Main" body and a separate "Drawings" sprite child.
 * Initialize scales Main. SetPos moves the root, seats Main on the floor height, and then sizes
 * and places Drawings from Main's width and collider height. SetPos therefore needs Initialize
 * first, or Drawings is built from the old scale. Touches count up and play a sound, and the
 * IBlock members forward to BlockBase.
 */
using UnityEngine;

public class LightBeams : BlockBase, IBlock
{

    [HideInInspector]
    private GameObject goMain;
    [HideInInspector]
    public Transform MainTransform;
    public Vector3 position;

    GameObject Drawings;
    SpriteRenderer DrawingsSR;

    void Awake() 
    {
        SetBasics();
        goMain = transform.Find("Main").gameObject;
        MainTransform = goMain.transform;
        selfColl = goMain.GetComponent<Collider2D>();
        Drawings = transform.Find("Drawings").gameObject;
    }

    public void Initialize(float width, float height, int blockState)
    {
        LoadComponents();
        goMain.transform.localScale = new Vector2(width, height);
        
        numberOfTouched = blockState;
    }

    public void SetPos(float x, float y)
    {
        transform.position = position = new Vector2(x, y);
        // This must come before the Drawings lines, which read Main's new y. That y is
        // floorposition + scaleY / 200.
        goMain.transform.position = new Vector2(goMain.transform.position.x, floorposition + (goMain.transform.localScale.y / 200f));
        // Drawings is square at 70% of Main's width, so a Main width of 100 gives 70 by 70.
        Drawings.transform.localScale = new Vector2(goMain.transform.localScale.x * 0.7f, goMain.transform.localScale.x * 0.7f);
        // Drawings is centred on the root's x, at Main's y plus half the collider's world height,
        // lowered by its own scale / 140. With a collider 4 tall and a Drawings scale of 70, it
        // sits at Main's y + 2 - 0.5, that is +1.5.
        Drawings.transform.position = new Vector2(transform.position.x, goMain.transform.position.y + (selfColl.bounds.size.y / 2f - (Drawings.transform.localScale.y / 140f)));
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
    /// Explicit IBlock members, reachable only through an IBlock reference; each calls the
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
