using UnityEngine;

public class LinerRendererOrderInLayer : MonoBehaviour
{
    private LineRenderer lineRenderer;
    public string MySortingLayer;
    public int MySortingOrderInLayer;

    // Use this for initialization
    void Start()
    {
        // The sorting layer and order are applied once at start; later changes to these fields
        // have no effect.
        lineRenderer = GetComponent<LineRenderer>();
        lineRenderer.sortingLayerName = MySortingLayer;
        lineRenderer.sortingOrder = MySortingOrderInLayer;
    }

    // Update is called once per frame
    void Update()
    {

    }

}
