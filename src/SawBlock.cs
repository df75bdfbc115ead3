/*
 * Builds a saw block whose circle is scaled and animated apart from its Main body. Awake caches
 * Main, its collider and the circle's Animator, and lifts the circle out from under Main.
 * Initialize sizes the body and the circle and sets the facing from blockState. SetPos places Main
 * on the floor and lines the circle up with it. Touches only count and play a sound.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class SawBlock : BlockBase, IBlock
{

    private GameObject goMain;
    public Transform MainTransform;
    /// <summary>
    /// The circle's transform. After Awake it is no longer a child of Main.
    /// </summary>
    private Transform Circle;
    private GameObject CircleGO;
    public Vector3 position;
    Animator animator;


    void Awake()
    {
        SetBasics();
        Circle = transform.Find("Main/Circle");
        CircleGO = Circle.gameObject;
        goMain = transform.Find("Main").gameObject;
        // Reparenting the circle to Main's parent stops Main's width and height scale from
        // stretching it. Initialize gives the circle its own uniform scale instead.
        Circle.SetParent(goMain.transform.parent);
        MainTransform = goMain.transform;
        selfColl = goMain.GetComponent<Collider2D>();
        animator = CircleGO.GetComponent<Animator>();
        // AlwaysAnimate keeps the circle's animation running while it is off screen.
        animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;

    }


    public void Initialize(float width, float height, int blockState)
    {
        LoadComponents();
        goMain.transform.localScale = new Vector2(width, height);
        // The circle's scale is width / 1050 on both axes, independent of height. A width of 1050
        // gives 1 and a width of 525 gives 0.5.
        Circle.localScale = new Vector2(goMain.transform.localScale.x / 1050, goMain.transform.localScale.x / 1050);
        numberOfTouched = blockState;

        // The root's x scale is made positive first, so the flip below depends only on the state.
        // A repeated Initialize with state 1 therefore does not flip the saw back. State 1 mirrors
        // the root; any other state leaves it unmirrored.
        if (transform.localScale.x < 0.0f)
        {
            transform.localScale = new Vector2(transform.localScale.x * -1, transform.localScale.y);
        }
        switch (numberOfTouched)
        {
            case 0:
                break;
            case 1:
                transform.localScale = new Vector2(transform.localScale.x * -1, transform.localScale.y);
                break;
        }
    }

    public void SetPos(float x, float y)
    {
        transform.position = position = new Vector2(x, y);
        goMain.transform.position = new Vector2(goMain.transform.position.x, floorposition + (goMain.transform.localScale.y) / 200.0f);
        // The circle is not under Main, so its y is copied from Main once Main is on the floor.
        // Its x follows this object.
        Circle.position = new Vector2(Circle.position.x, goMain.transform.position.y);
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

        // Contact only counts the touch and plays a sound; the saw's state does not change.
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
