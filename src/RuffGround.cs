/*
 * Sets up a ground block that has six states, some lit and some unlit, and switches an unlit one
 * on when its switch is hit. Awake caches the child objects, Main's collider and the Animator on
 * this object. Initialize must run after Awake: it sizes Main, records the state and starts the
 * matching animation. SetPos then seats Main on the floor. touchMe counts every touch, and a hit
 * on the RuffOff child turns an unlit block on once.
 */
using UnityEngine;
using System;
using UnityEngine.Analytics;
public class RuffGround : BlockBase, IBlock
{
    private GameObject goMain;
    public Transform MainTransform;
    public Vector3 position;

    /// <summary>
    /// The Ruff, Ruff2 and RuffOff children. Initialize scales all three but hides only the first
    /// two.
    /// </summary>
    private GameObject Drawings;
    private GameObject Drawings2;
    private GameObject Drawings3;
    /// <summary>
    /// LightTriangle under Main. Initialize shows it for every state and then hides it again for
    /// states 2 to 5.
    /// </summary>
    private GameObject BaseTri;
    /// <summary>
    /// Animator playback speed, a random value in [-1, 1]. It is picked again each time an
    /// animation is started.
    /// </summary>
    private float Speed;
    private Transform childSwitch;
    /// <summary>
    /// Set when the on animation starts. touchMe only switches the block on while this is false.
    /// </summary>
    private bool LightOn;
    /// <summary>
    /// The blockState given to Initialize. touchMe checks whether it is above 3 to choose the
    /// RuffWhiteRed clip.
    /// </summary>
    private int BaseState;
    private Animator animator;
    void Awake()
    {
        SetBasics();

        goMain = transform.Find("Main").gameObject;
        MainTransform = goMain.transform;
        selfColl = goMain.GetComponent<Collider2D>();
        // The switch is the RuffOff child itself, the same object held in Drawings3. touchMe
        // compares each collision's transform against it.
        childSwitch = transform.Find("RuffOff");

        Drawings = transform.Find("Ruff").gameObject;
        Drawings2 = transform.Find("Ruff2").gameObject;
        Drawings3 = transform.Find("RuffOff").gameObject;
        animator = transform.GetComponent<Animator>();

        BaseTri = transform.Find("Main/LightTriangle").gameObject;

    }


    /// <summary>
    /// numberOfTouched starts at blockState, so the touch count begins at the state number rather
    /// than at zero. A blockState outside 0 to 5 matches no case: LightOn keeps its value, BaseTri
    /// stays shown and no animation is started.
    /// </summary>
    public void Initialize(float width, float height, int blockState)
    {
        BaseState = blockState;
        LoadComponents();
        goMain.transform.localScale = new Vector2(width, height);
        numberOfTouched = blockState;
        // The drawing scale is width * 100 / 100000, which is width / 1000. A width of 500 gives
        // 0.5 on both axes, so the drawings keep square proportions whatever the height.
        Drawings.transform.localScale = new Vector2(goMain.transform.localScale.x * 100.0f / 100000.0f, goMain.transform.localScale.x * 100.0f / 100000.0f);
        Drawings2.transform.localScale = new Vector2(goMain.transform.localScale.x * 100.0f / 100000.0f, goMain.transform.localScale.x * 100.0f / 100000.0f);
        Drawings3.transform.localScale = Drawings.transform.localScale;
        Drawings.SetActive(false);
        Drawings2.SetActive(false);
        BaseTri.SetActive(true);

        // Even states start off, at the first frame of RuffOff. Odd states start on, at a random
        // normalized time, so blocks placed together are out of phase.
        switch (blockState)
        {
            case 0: //Default Blue OFF
                LightOn = false;
                Speed = UnityEngine.Random.Range(-1.0f,1.0f);
                animator.SetFloat("Speed", Speed);
                animator.Play("RuffOff", -1, 0.0f);
                break;
            case 1: //BLUE ON
                LightOn = true;
                Speed = UnityEngine.Random.Range(-1.0f, 1.0f);
                animator.SetFloat("Speed", Speed);
                animator.Play("Ruff", -1, UnityEngine.Random.Range(0.0f,1.0f));
                break;
            case 2: //BROWN OFF
                LightOn = false;
                Speed = UnityEngine.Random.Range(-1.0f, 1.0f);
                animator.SetFloat("Speed", Speed);
                animator.Play("RuffOff", -1, 0.0f);
                BaseTri.SetActive(false);
                break;
            case 3: //BROWN ON
                LightOn = true;
                Speed = UnityEngine.Random.Range(-1.0f, 1.0f);
                animator.SetFloat("Speed", Speed);
                animator.Play("Ruff", -1, UnityEngine.Random.Range(0.0f, 1.0f));
                BaseTri.SetActive(false);
                break;
            case 4: //RED OFF
                LightOn = false;
                Speed = UnityEngine.Random.Range(-1.0f, 1.0f);
                animator.SetFloat("Speed", Speed);
                animator.Play("RuffOff", -1, 0.0f);
                BaseTri.SetActive(false);
                break;
            case 5: //RED ON
                LightOn = true;
                Speed = UnityEngine.Random.Range(-1.0f, 1.0f);
                animator.SetFloat("Speed", Speed);
                animator.Play("RuffWhiteRed", -1, UnityEngine.Random.Range(0.0f, 1.0f));
                BaseTri.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Moves the root to (x, y), then sets Main's y to floorposition + height / 200. A height of
    /// 100 puts Main 0.5 above floorposition. floorposition has to be set, for example through
    /// SetFloorPosition, before this call.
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
    /// Every touch adds one to numberOfTouched and plays a random sound. Only a collision with the
    /// RuffOff child while the light is off switches the block on: it plays a sound, picks a new
    /// speed and starts Ruff, or RuffWhiteRed when BaseState is above 3. Later switch hits change
    /// nothing.
    /// </summary>
    public void touchMe(Collision2D coll)
    {
        if (coll.transform == childSwitch)
        {
            if (!LightOn)
            {
                gController.soundManager.PlayGameSound(gController.soundManager.RuffGround[0], true);
                Speed = UnityEngine.Random.Range(-1.0f, 1.0f);
                animator.SetFloat("Speed", Speed);
                LightOn = true;
                if (BaseState > 3)
                {
                    animator.Play("RuffWhiteRed", -1, UnityEngine.Random.Range(0.0f, 1.0f));
                }
                else
                {
                    animator.Play("Ruff", -1, UnityEngine.Random.Range(0.0f, 1.0f));
                }
            }
        }
        numberOfTouched += 1;
        gController.soundManager.PlayRandomSound();

    }

    /// <summary>
    /// Each explicit IBlock member forwards unchanged to this class's member of the same name.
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
