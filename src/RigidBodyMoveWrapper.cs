using UnityEngine;

public class RigidBodyMoveWrapper : MonoBehaviour
{
    public Vector3 movePos; // set in the editor
    private Rigidbody2D rb;


    void Start()
    {
        rb = transform.parent.GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        Vector2 myVector = new Vector2(rb.position.x, movePos.y);
        rb.MovePosition(myVector);
    }
}
