/*
 * Runs a sparkle block. Awake caches the "Main" child's collider and Animator. SetScale ignores
 * its argument and gives Main a random square size, and SetPos moves the root and restarts the
 * sparkle animation at a random point. Initialize only loads components, leaving the touch counter
 * and size unchanged. Touches count up and play a sound, and the IBlock members forward to
 * BlockBase.
 */
using UnityEngine;

public class LightSpark : BlockBase, IBlock
{
    private Animator animator;

    private GameObject goMain;

    private void Awake()
    {
        SetBasics();
        goMain = transform.Find("Main").gameObject;
        selfColl = goMain.GetComponent<Collider2D>();

        animator = goMain.GetComponent<Animator>();
        // CullCompletely stops the Animator updating while its renderers are off screen.
        animator.cullingMode = AnimatorCullingMode.CullCompletely;
    }

    public void Initialize(float width, float height, int blockState)
    {
        LoadComponents();
    }

    public override void SetScale(Vector2 scale)
    {
        // The int Random.Range excludes 600, so the side is a whole number from 200 to 599; a draw
        // of 350 gives (350, 350).
        var s = Random.Range(200, 600);
        goMain.transform.localScale = new Vector2(s, s);
    }

    public Vector3 GetSize()
    {
        return selfColl.bounds.size;
    }

    public Transform GetTransform()
    {
        return goMain.transform;
    }

    public GameObject GetGameObject()
    {
        // Returns the root object, while GetTransform returns Main's transform.
        return gameObject;
    }

    public void SetPos(float x, float y)
    {
        transform.position = new Vector2(x, y);
        // Layer -1 plays the first state named LightSparkle, and the random normalized start time
        // keeps separate sparks out of step.
        animator.Play("LightSparkle", -1, Random.Range(0f, 1f));
    }

    public void touchMe(Collision2D coll)
    {
        numberOfTouched += 1;
        gController.soundManager.PlayRandomSound();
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
