/*
 * Each frame, sets this object's local x to CircleSun's local x and leaves its y unchanged.
 */
using UnityEngine;

public class Sky : MonoBehaviour {

    public GameObject sun;
    public int numberOfTouched;

    void Start () {
        sun = GameObject.Find("CircleSun");
    }

    void Update()
    {
        gameObject.transform.localPosition = new Vector2(sun.transform.localPosition.x, gameObject.transform.localPosition.y);
    }


}
