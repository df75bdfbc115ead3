/*
 * Each frame moves the parent's Rigidbody2D to movePos.y, keeping its current x.
 */
using UnityEngine;

public class RigidBodyMoveWrapper : MonoBehaviour
{
    public Vector3 movePos; // set in the editor
    private Rigidbody2D rb;


    void Start()
    {
        // The parent must have a Rigidbody2D.
        rb = transform.parent.GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        rb.MovePosition(new Vector2(rb.position.x, movePos.y));
    }
}
