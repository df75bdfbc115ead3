/*
 * Drives a slope block that lights up once when its switch child is hit. Awake caches Main, its
 * collider, the Main/Switch child and the Animator. Initialize resets the slope to off, sizes Main
 * and can mirror it. SetPos seats Main on the floor. touchMe counts every touch and triggers the
 * one-time switch-on. The IBlock members forward to this class's members of the same name.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Diagnostics;
public class Slope : BlockBase, IBlock
{

    private GameObject goMain;
    public Transform MainTransform;
    public Vector3 position;

    private GameObject Drawings;
    Animator animator;
    private Transform childSwitch;
    /// <summary>
    /// Whether the switch has fired since the last Initialize.
    /// </summary>
    private bool On;


    void Awake()
    {
        SetBasics();

        goMain = transform.Find("Main").gameObject;
        MainTransform = goMain.transform;
        selfColl = goMain.GetComponent<Collider2D>();
        childSwitch = transform.Find("Main/Switch");
        animator = gameObject.GetComponent<Animator>();
    }

    /// <summary>
    /// Resets On and restarts SlopeOff from its first frame, so a reused block returns to off.
    /// Main's scale is set fresh before the flip, so repeated calls do not stack flips. State 1
    /// mirrors Main, together with its collider and Switch child; any other state keeps the given
    /// orientation.
    /// </summary>
    public void Initialize(float width, float height, int blockState)
    {
        On = false;
        animator.Play("SlopeOff", -1, 0.0f);
        LoadComponents();
        goMain.transform.localScale = new Vector2(width, height);
        numberOfTouched = blockState;
        switch (numberOfTouched)
        {
            case 0: //Normal state
                break;
            case 1:
                goMain.transform.localScale = new Vector2(goMain.transform.localScale.x * -1, goMain.transform.localScale.y);
                break;
        }
    }

    public void SetPos(float x, float y)
    {
        transform.position = position = new Vector2(x, y);
        // Main's y becomes floorposition + height / 200, so a height of 200 puts it 1 above the
        // floor.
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
    /// Every touch counts and plays a random sound. Only a hit on the Switch child while the slope
    /// is off turns it on: this plays a plus-one sound, starts the Slope clip from its start and
    /// plays a church sound. Further switch hits do nothing until Initialize resets On.
    /// </summary>
    public void touchMe(Collision2D coll)
    {
        numberOfTouched += 1;
        gController.soundManager.PlayRandomSound();
        if (coll.transform == childSwitch)
        {
            if (!On)
            {
                On = true;
                gController.soundManager.PlayPlusOneSound();
                animator.Play("Slope", -1, 0.0f);
                gController.soundManager.PlayChurchSound();

            }
        }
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
