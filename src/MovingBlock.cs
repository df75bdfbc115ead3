/*
 * A block that slides up and down through its Rigidbody2D. FixedUpdate advances a timer, and
 * SetPingpongPosition eases between moveMaxY and moveMinY and back, each leg lasting a random 2 to
 * 10 seconds. SetPos seats the block on the floor and derives its range. Initialize randomly
 * mirrors it and picks the period. Touches only count and play a random sound.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MovingBlock : BlockBase, IBlock
{
    public int height = 1;
    private float maxScale, speedscaleBlock;
    private float mfX;
    private float Iniy, startTimeRandom;
    GameObject goMain;
    public Transform MainTransform;
    private float timeForPingpong;
    Rigidbody2D rb;
    public float speedForce = 0.0001f;
    public float bounceEdgeHeight = 0.11f;
    private void Awake()
    {
        SetBasics();

        goMain = transform.Find("Main").gameObject;
        MainTransform = goMain.transform;

        rb = GetComponent<Rigidbody2D>();

        selfColl = goMain.GetComponent<Collider2D>();
    }

    // Use this for initialization
    public void Initialize(float width, float height, int blockState)
    {
        LoadComponents();
        int sign = 1;
        // The int Range excludes its upper bound, so this returns 0 or 1. That gives a half chance
        // of mirroring Main through a negative x scale.
        if (UnityEngine.Random.Range(0, 2) == 1)
        {
            sign = -1;
        }
        goMain.transform.localScale = new Vector2(width * sign, height);
        // Seconds per leg of the ping-pong.
        speedscaleBlock = UnityEngine.Random.Range(2f, 10f);

        numberOfTouched = blockState;
        SetPingpongPosition();
    }

    public override void AddChildItem(GameObject go)
    {
    }

    public void SetPos(float x, float y)
    {
        // The y argument is ignored. The centre sits half the collider height above floorposition,
        // so the base rests on the floor.
        transform.position = new Vector2(x, floorposition + selfColl.bounds.size.y / 2);
        // The lowest point is moveRange below rest, but the top never drops below
        // floorPositionVisible. With floorposition 0, height 2 and moveRange 3, rest y is 1 and
        // the minimum is max(-2, floorPositionVisible - 1).
        moveMinY = Mathf.Max(transform.position.y - moveRange, floorPositionVisible - selfColl.bounds.size.y / 2);
        moveMaxY = floorposition + selfColl.bounds.size.y / 2;
        SetPingpongPosition();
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
        return goMain.transform;
    }

    /// <summary>
    /// Remember to call the increment of blockstate in the slave
    /// </summary>
    /// <param name="coll"></param>
    public void touchMe(Collision2D coll)
    {
        numberOfTouched += 1;
        gController.soundManager.PlayRandomSound();
    }

    public void ActivateChildItems(bool withPoints)
    {
    }

    void Move()
    {
        SetPingpongPosition();
    }

    private void SetPingpongPosition()
    {
        // PingPong runs 0→1→0. With speedscaleBlock 4, t 2 gives 0.5, the midpoint; t 4 reaches
        // moveMinY and t 8 returns to moveMaxY. SmoothStep slows the ends.
        Vector2 pos = new Vector2(transform.position.x, Mathf.SmoothStep(moveMaxY, moveMinY, (Mathf.PingPong(timeForPingpong / speedscaleBlock, 1))));

        rb.MovePosition(pos);
    }

    void FixedUpdate()
    {
        // fixedDeltaTime keeps the timer in step with the physics steps where MovePosition is
        // applied.
        timeForPingpong += Time.fixedDeltaTime;
        Move();
    }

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
