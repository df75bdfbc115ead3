/*
 * Runs a glowing ball block: it sets up its animated Main child and its explosion particles. While
 * the sun's bounce trigger overlaps the ball, its trigger child calls SunHisIn, which pushes the
 * sun's rigidbody away from the ball. Each touch raises the touch counter, plays a random sound
 * and fires the explosion. The width, height and block state passed to Initialize are ignored, and
 * size comes from SetScale instead.
 */
using UnityEngine;

public class GlowingBall : BlockBase, IBlock
{
    public int interval;
    private Animator animator;

    private GameObject goMain;

    private GameObject Explosion;
    private ParticleSystem ExplosionPS;
    private GameObject sunRef;
    public Rigidbody2D rb;

    private Vector2 direction;
    private int force = 20;

    private void Awake()
    {
        SetBasics();
        goMain = transform.Find("Main").gameObject;
        selfColl = goMain.GetComponent<Collider2D>();
        animator = goMain.GetComponent<Animator>();
        
        // Off-screen, the animator skips writing transforms.
        animator.cullingMode = AnimatorCullingMode.CullUpdateTransforms;
        
        Explosion = transform.Find("Main/Explosion").gameObject;
        ExplosionPS = Explosion.GetComponent<ParticleSystem>();
    }

    private void Start(){
        sunRef = GameObject.Find("CircleSun");
        // Replaces any rigidbody assigned in the inspector with the sun's, so SunHisIn acts on the
        // sun.
        rb = sunRef.GetComponent<Rigidbody2D>();
    }

    public void Initialize(float width, float height, int blockState)
    {
        LoadComponents();
    }

    public override void SetScale(Vector2 scale){
        // Only scale.x is used for both axes, so the ball stays round: a scale of (200, 50) gives
        // a local scale of (2, 2).
        goMain.transform.localScale = new Vector2(scale.x / 100f, scale.x / 100f);
    }


    public void SunHisIn(Collider2D coll){
        // direction points from the ball to the sun, and negating it makes the force of 20 push
        // the sun away from the ball. The trigger calls this on every stay step, so the push
        // builds up while they overlap.
        direction = (sunRef.transform.position - transform.position).normalized;
        rb.AddForce(direction * - force);
    }

    public void Exit(Collider2D coll){
        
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
        return gameObject;
    }

    public void SetPos(float x, float y)
    {
        transform.position = new Vector2(x, y);
        // Starts the loop at a random normalized time so neighbouring balls do not pulse in step.
        animator.Play("GlowingBall", -1, UnityEngine.Random.Range(0f, 1f));
    }

    public void touchMe(Collision2D coll){
        numberOfTouched++;
        gController.soundManager.PlayRandomSound();
        ExplosionPS.Play();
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
