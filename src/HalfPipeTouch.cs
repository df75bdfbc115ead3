/*
 * Hands its own object to the root HalfPipe's Triangles on every collision entry.
 */
using UnityEngine;

public class HalfPipeTouch : MonoBehaviour
{
    private HalfPipe HalfPipeSC;

    private void Start()
    {
        HalfPipeSC = transform.root.GetComponent<HalfPipe>();
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        HalfPipeSC.Triangles(gameObject);
    }
}
