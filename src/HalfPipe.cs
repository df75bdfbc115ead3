/*
 * Runs a half-pipe block built around its Log child, which has a triangle and a light border on
 * each side and an eye. Initialize scales the log, hides both lights and restores the touch count.
 * SetPos places the block on the floor line and keeps the eye's proportions. When a triangle's
 * touch script reports a collision while the sun lives, that side's light turns on and the
 * halfpipe stat is counted, so each side counts at most once until the next Initialize.
 */
using UnityEngine;

public class HalfPipe : BlockBase, IBlock
{
    public Vector3 size;
    private float maxScale;

    private float mfX;

    public Vector3 position;

    private Transform LightRight;
    private Transform LightLeft;
    private Transform TriangleRight;
    private Transform TriangleLeft;
    public Transform MainTransform;
    private GameObject Eye1;

    private GameObject goMain;
    private Sun sunRef;

    public int height = 1;
    public float speedForce = 0.0001f;
    public float bounceEdgeHeight = 0.11f;

    private void Awake()
    {
        goMain = transform.Find("Log").gameObject;
        MainTransform = goMain.transform;
        TriangleLeft = goMain.transform.Find("TriangleLeft");
        TriangleRight = goMain.transform.Find("TriangleRight");
        LightRight = goMain.transform.Find("LightBorderRight");
        LightLeft = goMain.transform.Find("LightBorderLeft");
        Eye1 = transform.Find("Log/Eye1").gameObject;

        SetBasics();
    }

    private void Start(){
        // Needs an object named CircleSun carrying a Sun component.
        sunRef = GameObject.Find("CircleSun").GetComponent<Sun>();
    }

    public void Initialize(float width, float height, int blockState)
    {
        LoadComponents();
        LightLeft.gameObject.SetActive(false);
        LightRight.gameObject.SetActive(false);
        goMain.transform.localScale = new Vector2(width, height);
        selfColl = goMain.GetComponent<Collider2D>();
        // blockState becomes the starting touch count.
        numberOfTouched = blockState;
    }

    public void SetPos(float x, float y)
    {
        transform.position = position = new Vector2(x, y);
        // Lifts the log to floorposition plus its y scale divided by 200, so a y scale of 100 puts
        // it 0.5 above.
        goMain.transform.position = new Vector2(goMain.transform.position.x, floorposition + goMain.transform.localScale.y / 200f);
        // Sets the eye's y scale to its x scale times the log's width-to-height ratio, so after
        // the parent log's scale the eye's world scale is equal on both axes. For example, a log
        // at (300, 100) with eye x 0.5 gives eye y 1.5, and 0.5×300 equals 1.5×100.
        Eye1.transform.localScale = new Vector2(Eye1.transform.localScale.x, Eye1.transform.localScale.x * (goMain.transform.localScale.x / goMain.transform.localScale.y));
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

    public void Triangles(GameObject coll)
    {
        // Nothing lights up or counts once the sun is dead.
        if (sunRef.alive)
        {
            // The activeSelf test makes each triangle count once; only Initialize turns the lights
            // off again.
            if (coll.transform == TriangleLeft && !LightLeft.gameObject.activeSelf)
            {
                LightLeft.gameObject.SetActive(true);
                gController.soundManager.PlayPlusOneSound();
                Stats.halfpipeCount++;
            }
            if (coll.transform == TriangleRight && !LightRight.gameObject.activeSelf)
            {
                LightRight.gameObject.SetActive(true);
                gController.soundManager.PlayPlusOneSound();
                Stats.halfpipeCount++;
                // Only the right triangle triggers the milestone reports, after the shared counter
                // has already been raised.
                Stats.Report25Halfpipe();
                Stats.Report100Halfpipe();
            }
        }
    }

    public void touchMe(Collision2D coll)
    {
        numberOfTouched++;
        gController.soundManager.PlayRandomSound();
    }

    int IBlock.GetBlockWidth() { return this.GetBlockWidth(); }
    Flag IBlock.GetFlag() { return this.GetFlag(); }
    float IBlock.GetMoveRange() { return this.GetMoveRange(); }
    Vector2 IBlock.GetPosition() { return this.GetPosition(); }
    GameObject IBlock.GetRootGO() { return this.GetRootGO(); }
    int IBlock.GetTouchCount() { return this.GetTouchCount(); }
    void IBlock.SetTouchCount(int touchCountParam) { this.SetTouchCount(touchCountParam); }
    Collider2D IBlock.GetCollider() { return this.GetCollider(); }
    void IBlock.SetFloorPosition(float fp) { this.SetFloorPosition(fp); }
    void IBlock.SetFlag(Flag f) { this.SetFlag(f); }
    void IBlock.SetType(string type) { this.SetType(type); }
    string IBlock.GetBlockType() { return this.GetBlockType(); }
    bool IBlock.GetIsOccurrence() { return this.GetIsOccurrence(); }
    bool IBlock.GetTouched() { return this.GetTouched(); }
    void IBlock.SetTouched(bool isTouched) { this.SetTouched(isTouched); }
    void IBlock.SetIsOccurrence(bool isOcc) { this.SetIsOccurrence(isOcc); }
    void IBlock.SetMaxHeight(float y) { this.SetMaxHeight(y); }
    void IBlock.SetBlockWidth(int bWidth) { this.SetBlockWidth(bWidth); }
    void IBlock.SetMovementRange(float range) { this.SetMovementRange(range); }
    void IBlock.SetRotationSpeed(float rotateSpeed) { this.SetRotationSpeed(rotateSpeed); }
    void IBlock.IncTouchCount() { this.IncTouchCount(); }
}
