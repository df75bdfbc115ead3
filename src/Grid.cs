/*
 * Runs a grid block with three rotating squares and a switch under its Main child. Initialize
 * rolls a random rotation speed for each square, scales Main to the given size and restores the
 * touch count. SetPos then places the block and lifts Main above the floor line. Each touch counts
 * and plays a sound. A hit on the switch replays the Grid animation and toggles the squares
 * between stopped and freshly randomized speeds, with On tracking which state is current.
 */
using UnityEngine;

public class Grid : BlockBase, IBlock
{
    private GameObject goMain;
    public Transform MainTransform;
    public Vector3 position;
    private GameObject Drawings;

    private float RotSpeed;
    /// <summary>
    /// True after RandomSpeed, false after the switch has zeroed the square speeds.
    /// </summary>
    private bool On;

    private Animator animator;
    private Animator Square1;
    private Animator Square2;
    private Animator Square3;
    private Transform childSwitch;

    private void Awake()
    {
        SetBasics();
        goMain = transform.Find("Main").gameObject;
        MainTransform = goMain.transform;
        selfColl = goMain.GetComponent<Collider2D>();
        childSwitch = transform.Find("Main/Switch");
        Square1 = transform.Find("Main/Square1").gameObject.GetComponent<Animator>();
        Square2 = transform.Find("Main/Square2").gameObject.GetComponent<Animator>();
        Square3 = transform.Find("Main/Square3").gameObject.GetComponent<Animator>();
        animator = gameObject.GetComponent<Animator>();
        Square1.cullingMode = AnimatorCullingMode.CullUpdateTransforms;
        Square2.cullingMode = AnimatorCullingMode.CullUpdateTransforms;
        Square3.cullingMode = AnimatorCullingMode.CullUpdateTransforms;
    }

    public void Initialize(float width, float height, int blockState)
    {
        RandomSpeed();
        LoadComponents();
        goMain.transform.localScale = new UnityEngine.Vector2(width, height);
        // blockState is taken as the starting touch count.
        numberOfTouched = blockState;
    }

    public void SetPos(float x, float y)
    {
        // Caches the root position in the public position field.
        transform.position = position = new UnityEngine.Vector2(x, y);
        // Main's y becomes floorposition plus its y scale divided by 200, so a y scale of 80
        // places it 0.4 above floorposition. floorposition is read during this call, so it must
        // already hold the floor line.
        goMain.transform.position = new UnityEngine.Vector2(goMain.transform.position.x, floorposition + goMain.transform.localScale.y / 200f);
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

    private void RandomSpeed()
    {
        // Each square gets its own speed drawn from -1.5 to 1.5, so the squares' rates and signs
        // can differ. RotSpeed ends up holding the third square's value.
        RotSpeed = UnityEngine.Random.Range(-1.5f, 1.5f);
        Square1.SetFloat("RotSpeed", RotSpeed);
        animator.Play("Grid", -1, 0f);
        RotSpeed = UnityEngine.Random.Range(-1.5f, 1.5f);
        Square2.SetFloat("RotSpeed", RotSpeed);
        animator.Play("Grid", -1, 0f);
        RotSpeed = UnityEngine.Random.Range(-1.5f, 1.5f);
        Square3.SetFloat("RotSpeed", RotSpeed);
        On = true;
    }

    public void touchMe(Collision2D coll)
    {
        numberOfTouched++;
        gController.soundManager.PlayRandomSound();

        // Only a hit whose transform is the Switch child toggles the squares; other hits just
        // count and play a sound.
        if(coll.transform == childSwitch){
            gController.soundManager.PlayPlusOneSound();
            animator.Play("Grid", -1, 0f);

            // Stopped squares get new random speeds, while running ones are all set to 0 and On is
            // cleared, so successive switch hits alternate.
            if(!On){
                RandomSpeed();
            }else{
                Square1.SetFloat("RotSpeed", 0f);
                Square2.SetFloat("RotSpeed", 0f);
                Square3.SetFloat("RotSpeed", 0f);
                On = false;
            }
        }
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
