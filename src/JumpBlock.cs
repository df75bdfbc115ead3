/*
 * Runs a jump block whose body and collider live on a "Main" child. Awake runs the inherited
 * SetBasics and caches them. Initialize scales the body and seeds the touch count, and SetPos
 * places the root and then lifts the body onto the floor height. Touches only count up and play a
 * sound, and the IBlock members forward to BlockBase.
 */
using UnityEngine;
using System.Collections.Generic;

public class JumpBlock : BlockBase, IBlock
{
    public int height = 1;
    public float speedForce = 0.0001f;
    public float bounceEdgeHeight = 0.11f;

    [HideInInspector]
    private float maxScale;

    public Vector3 position;
    float Iniy;

    [HideInInspector]
    private GameObject goMain;
    [HideInInspector]
    public Transform MainTransform;
    public List<GameObject> BlackGhostList = new List<GameObject>();

    void Awake()
    {
        SetBasics();
        goMain = transform.Find("Main").gameObject;
        MainTransform = goMain.transform;
        selfColl = goMain.GetComponent<Collider2D>();
    }

    public void Initialize(float width, float height, int blockState)
    {
        LoadComponents();
        goMain.transform.localScale = new Vector2(width, height);
        
        // maxScale is a random float from 1 to 10, capped at the body's height. A height of 4 with
        // a draw of 7.2 yields 4, while a height of 12 keeps the draw.
        maxScale = UnityEngine.Random.Range(1f, 10f);
        if (goMain.transform.localScale.y < maxScale)
        {
            maxScale = goMain.transform.localScale.y;
        }
        // The counter starts from blockState rather than zero, so a caller can carry a count over.
        numberOfTouched = blockState;
    }

    public void SetPos(float x, float y)
    {
        transform.position = position = new Vector2(x, y);
        // Main's x is read after it has followed the root. Its y is floorposition + scaleY / 200,
        // so a height of 300 gives floorposition + 1.5.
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
        // Every contact counts; nothing checks what hit the block.
        numberOfTouched += 1;
        gController.soundManager.PlayRandomSound();
    }

    /// <summary>
    /// These explicit IBlock members can only be reached through an IBlock reference, and each
    /// forwards to the same-named BlockBase method.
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
