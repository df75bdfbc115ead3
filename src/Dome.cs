/*
 * Dome block with three antennas that light up when hit. Awake caches the antennas, the Animator,
 * the Main child and its collider. Initialize hides the three children that show a lit state,
 * resets the animator, scales Main uniformly, and sets one antenna animator flag from the saved
 * state. touchMe counts hits and lights each antenna the first time it is the collision's
 * transform, adding to a global antenna count.
 */
using UnityEngine;

public class Dome : BlockBase, IBlock
{
    public Vector3 size;
    
    private float maxScale;

    /// <summary>
    /// Inside Initialize the parameter named height hides this field, so the scaling there uses the
    /// argument.
    /// </summary>
    public int height = 1;

    public Vector3 position;

    public float speedForce = 0.0001f;
    private Animator animator;

    public int counterblack;

    /// <summary>
    /// Clip played each time an antenna lights in touchMe.
    /// </summary>
    public AudioClip Antenna;

    private Transform circlechild;

    private Transform CircleAntenna;
    private Transform CircleAntenna2;
    private Transform CircleAntenna3;

    public Transform MainTransform;
    private GameObject goMain;

    void Awake()
    {
        SetBasics();

        // touchMe compares collisions against these three paths, so renaming them stops the
        // antennas from lighting.
        CircleAntenna = transform.Find("Main/CircleAntenna");
        CircleAntenna2 = transform.Find("Main/CircleAntenna2");
        CircleAntenna3 = transform.Find("Main/CircleAntenna3");

        animator = GetComponent<Animator>();

        goMain = transform.Find("Main").gameObject;

        MainTransform = goMain.transform;

        selfColl = goMain.GetComponent<Collider2D>();
    }

    public void Initialize(float width, float height, int blockState)
    {
        LoadComponents();

        // Children at indexes 8, 9 and 10 of Main are reached by position, so reordering Main's
        // children in the prefab changes what gets hidden. Hiding them here also lets touchMe
        // light each antenna again.
        goMain.transform.GetChild(8).GetChild(0).gameObject.SetActive(false);
        goMain.transform.GetChild(9).GetChild(0).gameObject.SetActive(false);
        goMain.transform.GetChild(10).GetChild(0).gameObject.SetActive(false);

        animator.SetBool("Antenna", false);
        animator.SetBool("Antenna2", false);
        animator.SetBool("Antenna3", false);
        // All three flags are cleared and the base state is replayed from time 0 before one flag
        // is set again below.
        animator.Play("DomeAnimBase", -1, 0);

        goMain.transform.localScale = new Vector2(width, height);
        // The y scale is replaced by the x scale, so the dome is always uniform: width 300 with
        // height 120 ends as (300, 300).
        MainTransform.localScale = new Vector2(MainTransform.localScale.x, MainTransform.localScale.x);
        numberOfTouched = blockState;

        // Only the flag matching the state is set: 2 sets Antenna2 alone. A state of 0 or above 3
        // sets none.
        switch (numberOfTouched)
        {
            case 0:
                break;
            case 1:
                animator.SetBool("Antenna", true);
                break;
            case 2:
                animator.SetBool("Antenna2", true);
                break;
            case 3:
                animator.SetBool("Antenna3", true);
                break;
            default:
                break;
        }
    }

    public void SetPos(float x, float y)
    {
        transform.position  = position = new Vector2(x, y);

        // Main's y is floorposition plus its y scale over 200. Because the scale is uniform, width
        // 300 on floorposition 0 gives 1.5.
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

        // An antenna counts once: its child 0 stays active after lighting, so later hits skip this
        // block until Initialize hides it again.
        if (coll.transform == CircleAntenna && coll.transform.GetChild(0).gameObject.activeSelf == false)
        {
            coll.transform.GetChild(0).gameObject.SetActive(true);

            gController.soundManager.PlaySound(Antenna);

            // The static count rises by one per lit antenna, at most three per dome between
            // Initialize calls.
            Stats.antennaCount++;
        }

        if (coll.transform == CircleAntenna2 && coll.transform.GetChild(0).gameObject.activeSelf == false)
        {
           coll.transform.GetChild(0).gameObject.SetActive(true);

            gController.soundManager.PlaySound(Antenna);

            Stats.antennaCount++;
        }

        if (coll.transform == CircleAntenna3 && coll.transform.GetChild(0).gameObject.activeSelf == false)
        {
             coll.transform.GetChild(0).gameObject.SetActive(true);

            gController.soundManager.PlaySound(Antenna);

            Stats.antennaCount++;
        }
    }

    /// <summary>
    /// Each explicit IBlock member below forwards to the inherited method of the same name and is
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
