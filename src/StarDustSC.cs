/*
 * Each frame, sets this object's x to that of the object named CircleSun, keeping its own y.
 */
using UnityEngine;

public class StarDustSC : MonoBehaviour {

    GameObject sun;

    void Start()
    {
        sun = GameObject.Find("CircleSun");
    }
    void Update()
    {
        transform.position = new Vector2(sun.transform.position.x, transform.position.y);
    }
}
