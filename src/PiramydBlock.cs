/*
 * Places a block that has two alternative bodies, "Main" and "Main2", with exactly one of them
 * active after Initialize with state 0 or 1. Initialize rebinds goMain, MainTransform, the
 * collider and the animator to the chosen body, so size, position and transform queries all follow
 * that choice. SetPos then moves the root and rests the chosen body on the floor height, and the
 * IBlock members forward to the inherited BlockBase methods.
 */
using UnityEngine;

public class PiramydBlock : BlockBase, IBlock
{
    public Vector3 position;
    private GameObject goMain;
    private GameObject goMain1;
    private GameObject goMain2;
    public Transform MainTransform;
    private Animator animator;

    void Awake()
    {
        SetBasics();
        goMain1 = transform.Find("Main").gameObject;
        goMain2 = transform.Find("Main2").gameObject;
        // goMain starts as the same Main object as goMain1, so before Initialize every query
        // refers to Main.
        goMain = transform.Find("Main").gameObject;
        MainTransform = goMain.transform;
        selfColl = goMain.GetComponent<Collider2D>();
        animator = goMain.GetComponent<Animator>();

        // CullCompletely stops the animator entirely while its renderers are off-screen.
        animator.cullingMode = AnimatorCullingMode.CullCompletely;
    }

    public void Initialize(float width, float height, int blockState)
    {
        // State 0 selects Main2 and state 1 selects Main; any other state leaves the previous
        // body, its activation and its bindings as they are.
        switch (blockState)
        {
            case 0:
                goMain = goMain2;
                goMain2.SetActive(true);
                goMain1.SetActive(false);

                MainTransform = goMain.transform;
                // selfColl must follow the active body because GetSize reads it.
                selfColl = goMain.GetComponent<Collider2D>();
                goMain.transform.localScale = new Vector2(width, height);
                animator = goMain.GetComponent<Animator>();

                animator.cullingMode = AnimatorCullingMode.CullCompletely;
                break;
            case 1:
                goMain = goMain1;
                goMain2.SetActive(false);
                goMain1.SetActive(true);

                Debug.Log(goMain);

                MainTransform = goMain.transform;
                selfColl = goMain.GetComponent<Collider2D>();
                goMain.transform.localScale = new Vector2(width, height);
                animator = goMain.GetComponent<Animator>();

                animator.cullingMode = AnimatorCullingMode.CullCompletely;
                break;
            default:
                break;
        }
        // LoadComponents runs after the body swap, once goMain points at the chosen body.
        LoadComponents();

        // This scaling also runs for states other than 0 and 1, where it applies to whichever body
        // was selected before.
        goMain.transform.localScale = new Vector2(width, height);
        // The state number becomes the starting touch count: state 1 starts at one touch.
        numberOfTouched = blockState;
    }

    public void SetPos(float x, float y)
    {
        position = transform.position = new Vector2(x, y);
        // The chosen body keeps its x and its center sits localScale.y / 200 above floorposition,
        // for example 0.5 above for a y scale of 100.
        goMain.transform.position = new Vector2(
            goMain.transform.position.x,
            floorposition + goMain.transform.localScale.y / 200
        );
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
        numberOfTouched++;
        gController.soundManager.PlayRandomSound();
    }

    // IBlock interface

    int IBlock.GetBlockWidth()
    {
        // These explicit IBlock members forward each call to the inherited method of the same
        // name.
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
