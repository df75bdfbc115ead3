/*
 * A block whose visible "Main" child holds two observatory children with their own Animators.
 * Initialize scales Main, restarts all three animations and clears the light flags; SetPos places
 * the root and seats Main on the floor. Each touch counts and plays a random sound. The first
 * touch on each observatory lights it with a plus-one sound, and once both are lit the mountain
 * plays its light animation. The explicit IBlock members forward to the BlockBase ones.
 */
using UnityEngine;
using UnityEngine.UI;

public class MountainBlock : BlockBase, IBlock
{
    private float maxScale, speedscaleBlock;
    private float mfX;
    public Vector3 position;
    private Animator animator;
    private Transform WindowBlock;
    private GameObject WindowBlockOB, goMain;
    private bool LightOn;
    private bool LightOnOb1, LightOnOb2;
    public Transform MainTransform;
    string Observatory1, Observatory2;
    Animator Ob1animator, Ob2animator;

    void Awake()
    {
        SetBasics();

        goMain = transform.Find("Main").gameObject;
        MainTransform = goMain.transform;
        animator = gameObject.GetComponent<Animator>();
        selfColl = goMain.GetComponent<Collider2D>();
        Observatory1 = "Observatory";
        Observatory2 = "Observatory2";
        // These paths must match the prefab hierarchy. Find returns null for a missing child, and
        // GetComponent on it then throws.
        Ob1animator = transform.Find("Main/Observatory").GetComponent<Animator>();
        Ob2animator = transform.Find("Main/Observatory2").GetComponent<Animator>();
    }

    // Use this for initialization
    public void Initialize(float width, float height, int blockState)
    {
        LoadComponents();
        goMain.transform.localScale = new Vector2(width, height);
        // The touch count starts from the state passed in, not from zero.
        numberOfTouched = blockState;
        Ob1animator.Play("Observatory", -1, 0);
        Ob2animator.Play("Observatory", -1, 0);
        animator.Play("MountainBase", -1, 0);
        LightOn = false;
        LightOnOb1 = false;
        LightOnOb2 = false;
    }

    public void SetPos(float x, float y)
    {
        transform.position = position = new Vector2(x, y);
        // Main's y becomes floorposition plus localScale.y/200, so a height of 300 puts it 1.5
        // above the floor. Its x is left as is.
        goMain.transform.position = new Vector2(goMain.transform.position.x, floorposition + goMain.transform.localScale.y / 200);
    }

    public Vector3 GetSize()
    {
        return selfColl.bounds.size;
    }
    public GameObject GetGameObject()
    {
        // Returns Main, not the root; IBlock.GetRootGO gives the root.
        return goMain;
    }

    public Transform GetTransform()
    {
        return MainTransform;
    }

    /// <summary>
    /// Remember to call the increment of blockstate in the slave
    /// </summary>
    /// <param name="coll"></param>
    public void touchMe(Collision2D coll)
    {
        numberOfTouched += 1;
        if (!LightOn)
        {
            // Matches by the name of the hit collider's parent, so the collider must be a direct
            // child of the observatory object. The flags make each observatory light only once.
            if (coll.transform.parent.name == Observatory1 && !LightOnOb1)
            {
                Ob1animator.Play("ObservatoryTouched1", -1, 0);
                LightOnOb1 = true;
                gController.soundManager.PlayPlusOneSound();
            }
            else if (coll.transform.parent.name == Observatory2 && !LightOnOb2)
            {
                Ob2animator.Play("ObservatoryTouched2", -1, 0);
                gController.soundManager.PlayPlusOneSound();
                LightOnOb2 = true;
            }
            // Once both are lit, LightOn skips this block, and later touches only count and play a
            // random sound.
            if (LightOnOb1 && LightOnOb2)
            {
                animator.Play("MountainLight", -1, 0);
                LightOn = true;
            }
        }
        // Plays on every touch, in addition to the plus-one sound on a first observatory hit.
        gController.soundManager.PlayRandomSound();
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
