/*
 * Each LateUpdate copies the "MainCamera" object's local x onto this object, keeping its own local
 * y.
 */
using UnityEngine;

public class MountainFollowCam : MonoBehaviour
{
    GameObject mainCam;

    void Start()
    {
        mainCam = GameObject.Find("MainCamera");
    }

    void LateUpdate()
    {
        transform.localPosition = new Vector2(mainCam.transform.localPosition.x, transform.localPosition.y);
    }
}
