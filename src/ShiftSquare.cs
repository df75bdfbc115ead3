/*
 * Places a square block that runs one looping animation and counts touches. Awake caches Main, its
 * collider and the Animator on this object. Initialize must run afterwards: it sizes Main, seeds
 * the touch count and starts the ShiftSquare clip. SetPos moves the block and seats Main on the
 * floor. The IBlock members forward to this class's members of the same name.
 */
using UnityEngine;
using System;
using UnityEngine.Analytics;
public class ShiftSquare : BlockBase, IBlock
{

    private GameObject goMain;
    public Transform MainTransform;
    public Vector3 position;

    private GameObject Drawings;
    private Transform childSwitch;
    private bool LightOn;
    Animator animator;


    void Awake()
    {
        SetBasics();
        goMain = transform.Find("Main").gameObject;
        MainTransform = goMain.transform;
        selfColl = goMain.GetComponent<Collider2D>();
        animator = transform.GetComponent<Animator>();
    }


    /// <summary>
    /// Here blockState only seeds numberOfTouched and does not change the square's look. The clip
    /// starts at a random normalized time in [0, 1], so squares placed together are out of phase.
    /// </summary>
    public void Initialize(float width, float height, int blockState)
    {
        LoadComponents();
        goMain.transform.localScale = new Vector2(width, height);
        numberOfTouched = blockState;
        animator.Play("ShiftSquare", -1, UnityEngine.Random.Range(0.0f, 1.0f));

    }

    /// <summary>
    /// The root goes to (x, y). Main's y becomes floorposition + height / 200, so a height of 40
    /// gives floorposition + 0.2.
    /// </summary>
    public void SetPos(float x, float y)
    {
        transform.position = position = new Vector2(x, y);
        goMain.transform.position = new Vector2(goMain.transform.position.x, floorposition + (goMain.transform.localScale.y) / 200.0f);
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

    /// <summary>
    /// Any collision counts, whichever child it hits.
    /// </summary>
    public void touchMe(Collision2D coll)
    {
        numberOfTouched += 1;
        gController.soundManager.PlayRandomSound();
    }

    /// <summary>
    /// These explicit IBlock members forward unchanged to the inherited members.
    /// </summary>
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
