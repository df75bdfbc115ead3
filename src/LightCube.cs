/*
 * Handles a breakable light block. Start finds the "Bird" and "CircleSun" objects. Each touch
 * while the sun is alive bursts the explosion particles at the block, hides its "Main" body and
 * plays one of five block sounds. While the sun's control time is below its maximum, the touch
 * also adds one unit and shows it on the bird's fuel indicator. Initialize re-shows Main, so a
 * hidden block can be used again.
 */
using UnityEngine;

public class LightCube : BlockBase, IBlock
{
    [HideInInspector]
    private GameObject goMain;
    [HideInInspector]
    public Transform MainTransform;
    public Vector3 position;
    GameObject Drawings;
    Bird birdLogic;

    /// <summary>
    /// Any Inspector value is replaced in Start by the CircleSun lookup.
    /// </summary>
    public Sun sun;

    public ParticleSystem explosion;

    void Awake()
	{
        SetBasics();
        goMain = transform.Find("Main").gameObject;
        MainTransform = goMain.transform;
        selfColl = goMain.GetComponent<Collider2D>();
    }
    void Start()
    {
        birdLogic = GameObject.Find("Bird").GetComponent<Bird>();
        sun = GameObject.Find("CircleSun").GetComponent<Sun>();
    }

    public void Initialize(float width, float height, int blockState)
    {
        goMain.SetActive(true);
        LoadComponents();
        goMain.transform.localScale = new Vector2(width, height);
        numberOfTouched = blockState;
    }

    public void SetPos(float x, float y)
    {
        // Only the root moves; Main keeps its local offset.
        transform.position = position = new Vector2(x, y);
    }

    public Vector3 GetSize()
    {
        return selfColl.bounds.size;
    }

    public GameObject GetGameObject()
    {
        // Returns the root object, not Main.
        return gameObject;
    }

    public Transform GetTransform()
    {
        return MainTransform;
    }

    public void Explodes(Vector2 where)
    {
        explosion.transform.position = new Vector2(where.x, where.y);
        // Resetting time restarts the burst from its beginning even while one is still playing.
        explosion.time = 0;
        explosion.Play();
    }

    public void touchMe(Collision2D coll)
    {
        if (sun.alive)
        {
            Explodes(transform.position);
            goMain.SetActive(false);
            // The int overload of Random.Range excludes the top value, so the index is 0 to 4.
            gController.soundManager.PlayBlock(Random.Range(0, 5));
            // With maxControlTime 3, a current value of 3 adds nothing, while a value of 2 becomes
            // 3 and the indicator shows 3.
            if (sun.currentControlTime < sun.maxControlTime)
            {
                sun.CheckBirdControlTutorial();
                sun.currentControlTime++;
                birdLogic.SetFuelIndicator(sun.currentControlTime, true);
                if (!sun.controlled)
                {
                    sun.SunShowControlButton();
                }
            }

            // This runs whether or not time was added: while the sun is controlled, its body
            // velocity is overwritten with lastFixedVelocity.
            if (sun.controlled)
            {
                sun.rb.velocity = sun.lastFixedVelocity;
            }
        }
    }

    /// <summary>
    /// Explicit IBlock members forward to the same-named BlockBase methods.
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
