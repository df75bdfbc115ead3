/*
 * Moves the wall along x each physics step, speeding it up when the sun leads by over 95 and
 * easing the speed otherwise.
 */
using UnityEngine;


public class LightWall : MonoBehaviour
{
    Sun sun;
    Vector3 ScreenPos;
    float WallSpeed;
    public float WallMinspeed;
    public float WallMaxspeed;
    // Use this for initialization
    void Start()
    {
        sun = GameObject.Find("CircleSun").GetComponent<Sun>();
        WallSpeed = 0.01f;
    }

    void FixedUpdate()
    {
        if (sun.transform.localPosition.x - transform.localPosition.x > 95)
        {
            WallSpeed += WallMaxspeed;
        }
        else
        {
            if (WallSpeed > WallMinspeed)
            {
                WallSpeed -= WallMaxspeed * 2;
            }
        }
        // This also applies after the else branch: below a gap of 30, with speed above
        // WallMinspeed, the net change is -WallMaxspeed.
        if (sun.transform.localPosition.x - transform.localPosition.x < 30)
        {
            WallSpeed += WallMaxspeed;
        }
        transform.localPosition += new Vector3(WallSpeed,0,0);
    }
}
