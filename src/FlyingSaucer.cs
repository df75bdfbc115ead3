/*
 * Sets up a saucer block whose visible body is the Main child. Awake caches Main and its collider,
 * Initialize loads the base components and puts Main back at the root's origin, and SetScale and
 * SetPos size and place it. A touch counts and plays a random sound, and the IBlock members pass
 * each call to BlockBase.
 */
using UnityEngine;

public class FlyingSaucer : BlockBase, IBlock {
    GameObject goMain;

    private Vector2 originalSize;

    private void Awake() {
        SetBasics();

        goMain = this.transform.Find("Main").gameObject;
        selfColl = goMain.GetComponent<Collider2D>();
    }

    public void Initialize(float width, float height, int blockState) {
        LoadComponents();

        originalSize = new Vector2(width, height);

        // Main sits at the root's origin, so SetPos alone decides where the saucer appears.
        goMain.transform.localPosition = new Vector2(0, 0);

    }

    public override void SetScale(Vector2 scale) {
        // Only scale.x is used, for both axes, so the saucer stays round at 75% of the requested
        // width: (2, 3) gives (1.5, 1.5).
        goMain.transform.localScale = new Vector2(scale.x * 0.75f, scale.x * 0.75f);
    }

    public Vector3 GetSize() {
        return (selfColl.bounds.size);
    }

    public Transform GetTransform() {
        return goMain.transform;
    }

    public GameObject GetGameObject() {
        // Returns the object that holds this script, while GetTransform returns the Main child.
        return gameObject;
    }

    public void SetPos(float x, float y) {
        this.transform.position = new Vector2(x, y);
    }

    public void touchMe(Collision2D coll) {
        // Each touch raises the count kept in BlockBase before the sound plays.
        numberOfTouched++;
        gController.soundManager.PlayRandomSound();
    }

    /// <summary>
    /// Each explicit IBlock member below passes the call unchanged to the BlockBase method of the
    /// same name.
    /// </summary>
    int IBlock.GetBlockWidth() {
        return (GetBlockWidth());
    }

    Flag IBlock.GetFlag() {
        return (GetFlag());
    }

    float IBlock.GetMoveRange() {
        return (GetMoveRange());
    }

    Vector2 IBlock.GetPosition() {
        return (GetPosition());
    }

    GameObject IBlock.GetRootGO() {
        return (GetRootGO());
    }

    int IBlock.GetTouchCount() {
        return (GetTouchCount());
    }

    void IBlock.SetTouchCount(int touchCountParam) {
        SetTouchCount(touchCountParam);
    }

    Collider2D IBlock.GetCollider() {
        return (GetCollider());
    }

    void IBlock.SetFloorPosition(float fp) {
        SetFloorPosition(fp);
    }

    void IBlock.SetFlag(Flag f) {
        SetFlag(f);
    }

    void IBlock.SetType(string type) {
        SetType(type);
    }

    string IBlock.GetBlockType() {
        return (GetBlockType());
    }

    bool IBlock.GetIsOccurrence() {
        return (GetIsOccurrence());
    }

    bool IBlock.GetTouched() {
        return (GetTouched());
    }

    void IBlock.SetTouched(bool isTouched) {
        SetTouched(isTouched);
    }

    void IBlock.SetIsOccurrence(bool isOcc) {
        SetIsOccurrence(isOcc);
    }

    void IBlock.SetMaxHeight(float y) {
        SetMaxHeight(y);
    }

    void IBlock.SetBlockWidth(int bWidth) {
        SetBlockWidth(bWidth);
    }

    void IBlock.SetMovementRange(float range) {
        SetMovementRange(range);
    }

    void IBlock.SetRotationSpeed(float rotateSpeed) {
        SetRotationSpeed(rotateSpeed);
    }

    void IBlock.IncTouchCount() {
        IncTouchCount();
    }
}
