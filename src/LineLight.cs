/*
 * Draws a line from this object up 4.7 units at Block's x, after a frame-counted delay, while time
 * runs; Block must be set first.
 */
using UnityEngine;

public class LineLight : MonoBehaviour
{

    public LineRenderer lineRenderer;
    public string MySortingLayer;
    public int MySortingOrderInLayer;

    public GameObject Block;

    public float Delais = 0.1f;
    float timer = 0;
    // Use this for initialization
    void Start()
    {
        lineRenderer = GetComponent<LineRenderer>();
        lineRenderer.sortingLayerName = MySortingLayer;
        lineRenderer.sortingOrder = MySortingOrderInLayer;
    }

    public void setblock()
    {
        Block = transform.root.gameObject;
    }

    // Update is called once per frame
    void Update()
    {

        if (Time.timeScale > 0)
        {
            // timer is never reset: with Delais 0.1 it reaches 0.15 on the third frame, so drawing
            // runs from the fourth frame on.
            if (timer > Delais)
            {
                Vector2 TopV2 = new Vector2(Block.transform.position.x, transform.position.y + 4.7f);
                Vector2 BottomV2 = new Vector2(transform.position.x, transform.position.y);

                lineRenderer.SetPosition(0, BottomV2);
                lineRenderer.SetPosition(1, TopV2);
            }
            else
            {
                timer += 0.05f;
            }
        }
    }
}
