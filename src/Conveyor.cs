/*
 * Conveyor block. Awake caches the Main child, its collider and the sprite at Main/Top (3), and
 * records that sprite's starting layer. Initialize sizes the block and sets that sprite's layer
 * and colour from story progress. SetPos places Main on the floor. touchMe counts hits and can
 * close a tutorial prompt.
 */
using UnityEngine;

public class Conveyor : BlockBase, IBlock
{
    private GameObject goMain;
    public Transform MainTransform; 
    public Vector3 position;

    private GameObject Theet1;
    private SpriteRenderer Theet1SR;
    
    private bool On;

    /// <summary>
    /// Layer of Top (3) as set in the prefab, captured before Initialize can overwrite it.
    /// </summary>
    int StartLayer;

    void Awake()
    {
        SetBasics();

        goMain = transform.Find("Main").gameObject;
        MainTransform = goMain.transform;
        selfColl = goMain.GetComponent<Collider2D>();

        Theet1 = transform.Find("Main/Top (3)").gameObject;
        Theet1SR = Theet1.GetComponent<SpriteRenderer>();

        StartLayer = Theet1.layer;
    }

    public void Initialize(float width, float height, int blockState)
    {
        LoadComponents();

        goMain.transform.localScale = new Vector2(width, height);

        numberOfTouched = blockState;
        // While flagCount is below the story length, the sprite is white on layer 0. Once the
        // story is exhausted, it is black and back on its original layer.
        if (gController.flagCount < GameStory.gameStory.Length)
        {
            Theet1.layer = 0;
            Theet1SR.color = Color.white;
        }
        else
        {
            Theet1.layer = StartLayer;
            Theet1SR.color = Color.black;
        }
    }

    public void SetPos(float x, float y)
    {
        transform.position  = position = new Vector2(x, y);

        // Main's y is floorposition plus its y scale over 200; with floorposition 0 and height 300
        // that is 1.5.
        goMain.transform.position = new Vector2(goMain.transform.position.x, floorposition + goMain.transform.localScale.y / 200);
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

        // The prompt is closed only if a tutorial exists, its power-flame step is not done, and
        // the root is named Conveyor(Clone). Unity gives that name to an instantiated copy of a
        // prefab named Conveyor, so renaming the prefab or the instance stops it.
        if (gController.tutorial != null && gController.tutorial.powerFlameDone == false &&  GetRootGO().name == "Conveyor(Clone)" )
        {
            gController.tutorial.ShowPowerFlame(false);
        }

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
