/*
 * Moves the camera after the "CircleSun" ball. TrackPlayer closes part of the horizontal gap each
 * frame. AdjustZoom derives height and depth from the ball's height above a fixed bottom line and
 * its horizontal speed, then eases toward that. Awake runs both once and LateUpdate every frame;
 * both return while time is paused. CheckIsShaking, called from AdjustZoom, can freeze the target
 * at a stored ball position, and leaving that state starts CamAccelCR to ramp the easing back up.
 */
using UnityEngine;
using System.Collections;

public class MainCamera : MonoBehaviour
{
    private GameObject sun;
    private Sun sunLogic;
    private Rigidbody2D sunRb;
    public float zoomThreshold = 10;
    public float startZ = -10;
    public float slowestspeed = 1.1f, fastestspeed = 1f;
    public float maxdist = 1;
    public float speedinc = 0.001f, speeddec = 0.5f;
    private float speedx = 1f;
    public float zoomOutFactor = 1.5f;
    public float maxZoomIn = -70, maxZoomOut = -310;
    public float speedZoomFactor = 3;
    public float speedZoomSmoothnessFactor = 3;
    public float speedZoomInSmoothness = 2;
    [Tooltip("passé cette vitesse moyene, la cam se stabilise")]
    public float AvgSpeedStableThreshold = 9;
    public float stableTime = 1;
    public float minZoomStable = -25;
    public float camSpeedSmoothFactor = 0.03f;
    private float camSpeedSmoothFactorOrig = 0.03f;
    public int fixedScreenWidthAndroid = 480;
    public float shakeDetectVerticalLength = 4.6f;

    private Vector3 bottom;
    private float stableTimeCurrent;
    private bool isStable;
    private float diff;
    private Vector3 stablePos;
    private Vector3 targety = new Vector3();

    private float destSpeedZoom, currentSpeedZoom;

    public bool StartGame;

    void Start()
    {
        if (fixedScreenWidthAndroid > 0)
        {
            int width = fixedScreenWidthAndroid;
            // Integer math keeps the aspect ratio: a 1920x1080 screen with width 480 gives
            // 480*1080/1920 = 270.
            int height = width * Screen.height / Screen.width;
            Debug.Log("width: " + width + ", height: " + height);
            Screen.SetResolution(width, height, true);
        }

        // This is the world point of the view's bottom-left at the near plane, moved 3 units
        // lower. AdjustZoom and InstantTrack keep the view's lower edge at or above it.
        bottom = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, Camera.main.nearClipPlane));
        bottom.y -= 3;
        // Awake ran AdjustZoom before bottom was set. This flag makes the next AdjustZoom jump
        // straight to its target instead of easing.
        StartGame = true;
        transform.position = new Vector3(transform.position.x, transform.position.y, startZ);
        camSpeedSmoothFactorOrig = camSpeedSmoothFactor;

        SetOvers();
    }

    public Vector2 GetFrustumSize(float dist)
    {
        // With a 60 degree field of view and dist 10, height is 2*10*tan(30°) ≈ 11.55, and width
        // is that times the aspect.
        float frustumHeight = 2.0f * dist * Mathf.Tan(Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad);
        float frustumWidth = frustumHeight * Camera.main.aspect;
        return new Vector2(frustumWidth, frustumHeight);
    }

    public float GetMaxFrustumWidth()
    {
        float frustumHeight = Mathf.Abs(2.0f * maxZoomOut * Mathf.Tan(Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad));
        return frustumHeight * Camera.main.aspect;
    }

    public float GetMaxFrustumHeight()
    {
        return Mathf.Abs(2.0f * maxZoomOut * Mathf.Tan(Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad));
    }

    void SetOvers()
    {
        Transform ov = this.transform.GetChild(0);
        // Places the first child just past the near plane and 1% larger than the view there, so it
        // covers the whole screen.
        ov.localPosition = new Vector3(0, 0, Camera.main.nearClipPlane + .01f);
        Vector2 s = GetFrustumSize(Camera.main.nearClipPlane);
        ov.localScale = new Vector3(s.x*1.01f, s.y*1.01f, 1);
    }

    void Awake()
    {
        sun = GameObject.Find("CircleSun");
        sunRb = sun.GetComponent<Rigidbody2D>();
        sunLogic = sun.GetComponent<Sun>();
        TrackPlayer();
        AdjustZoom();
    }

    void TrackPlayer()
    {
        if (Time.timeScale == 0) // quand on revient du menu sun Position ne correspond plus
            return;
        // Far from the ball, the divisor drops by speeddec, down to fastestspeed, so the camera
        // closes the gap faster.
        if (Mathf.Abs(sun.transform.position.x - transform.position.x) > maxdist)
        {
            if (speedx > fastestspeed)
            {
                speedx = Mathf.Max(speedx - speeddec, fastestspeed);
            }
        }

        // While the mouse button is held, the divisor rises by speedinc while below slowestspeed,
        // so the camera lags more.
        if (Input.GetMouseButton(0))
        {
            if (speedx < slowestspeed)
            {
                speedx = speedx + speedinc;
            }
        }

        // Moves x by diff/speedx: a divisor of 1 snaps onto the ball, and 1.1 covers about 91% of
        // the gap this frame.
        diff = transform.position.x - sun.transform.position.x;
        transform.position = new Vector3(transform.position.x - ((diff) / speedx), transform.position.y, transform.position.z);
    }

    void LateUpdate()
    {
        TrackPlayer();
        AdjustZoom();
    }

    public void InstantTrack()
    {
        targety = Vector3.Lerp(bottom, sun.transform.position, 0.7f);
        // This is the depth that fits the ball-to-bottom span scaled by zoomOutFactor. Bottom.y
        // -8, ball y 10, factor 1.5 and a 60 degree view give (-18*0.5*1.5)/0.577 ≈ -23.4.
        // Anything closer than startZ is pulled back to startZ.
        float zoomMult = ((bottom.y - sun.transform.position.y) * 0.5f * zoomOutFactor) / Mathf.Tan(Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad);
        if (zoomMult > startZ)
            zoomMult = startZ;
        targety.z = zoomMult;
        targety.x = sun.transform.position.x;

        float frustumHeight = Mathf.Abs(2.0f * zoomMult * Mathf.Tan(Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad));
        // Raises the view so its lower edge stays above bottom, using |z| as the viewing distance.
        float lowerBound = bottom.y + frustumHeight / 2;
        if (targety.y < lowerBound)
            targety.y = lowerBound;
        transform.position = targety;
    }

    void CheckIsStableOld()
    {
        Vector3 avgPos = sunLogic.GetAvgPos();
        Vector3 diff = avgPos - sun.transform.position;
        if (Mathf.Abs(diff.y) < 6.6f && Mathf.Abs(diff.x) < 0.5f)
        {
            if (transform.position.z < minZoomStable)
            {
                if (!isStable)
                {
                    stableTimeCurrent += Time.deltaTime;
                    if (stableTimeCurrent > stableTime)
                    {
                        isStable = true;
                    }
                }
                return;
            }
        }
        stableTimeCurrent = 0;
        isStable = false;
    }

    /// <summary>
    /// Counts time while the ball's average position from Sun stays within
    /// shakeDetectVerticalLength vertically and 0.5 horizontally and the camera is farther out than
    /// minZoomStable. After stableTime it locks and stores stablePos, provided GetAvgVelMagnitude
    /// exceeds AvgSpeedStableThreshold and GetAvgVel has magnitude under 5.
    /// </summary>
    void CheckIsShaking()
    {
        Vector3 avgPos = sunLogic.GetAvgPos();
        Vector3 diff = avgPos - sun.transform.position;
        if (Mathf.Abs(diff.y) < shakeDetectVerticalLength && Mathf.Abs(diff.x) < 0.5f)
        {
            if (transform.position.z < minZoomStable)
            {
                if (!isStable)
                {
                    stableTimeCurrent += Time.deltaTime;
                    if (stableTimeCurrent > stableTime)
                    {
                        float avgSpeed = sunLogic.GetAvgVelMagnitude();
                        float speed = sunLogic.GetAvgVel().magnitude;
                        if (avgSpeed > AvgSpeedStableThreshold && speed < 5)
                        {
                            isStable = true;
                            stablePos = sun.transform.position;
                        }
                    }
                }
                return;
            }
        }
        // Leaving the locked state eases back from a zero smooth factor instead of jumping to the
        // new target.
        if (isStable)
            StartCoroutine(CamAccelCR());
        stableTimeCurrent = 0;
        isStable = false;
    }

    /// <summary>
    /// Grows camSpeedSmoothFactor by 0.02 per second from 0 until it passes the value saved in
    /// Start, then restores that value. With 0.03 this takes 1.5 seconds.
    /// </summary>
    IEnumerator CamAccelCR()
    {
        float startSpeed = 0;
        while (true)
        {
            startSpeed += 0.02f * Time.deltaTime;
            camSpeedSmoothFactor = startSpeed;
            if (startSpeed > camSpeedSmoothFactorOrig)
            {
                camSpeedSmoothFactor = camSpeedSmoothFactorOrig;
                break;
            }
            yield return null;
        }
    }
    
    public void AdjustZoom()
    {
        if (Time.timeScale == 0)
            return;
        CheckIsShaking();
        Vector3 realSunPos = sun.transform.position;
        if (isStable)
            realSunPos = stablePos;
        targety = Vector3.Lerp(bottom, realSunPos, 0.7f);
        float zoomMult = ((bottom.y - realSunPos.y) * 0.5f * zoomOutFactor) / Mathf.Tan(Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad);

        if (!isStable)
        {
            // Horizontal speed pushes the camera farther out, and the value is assigned rather
            // than accumulated. An |vx| of 6 with both factors at 3 gives 6 each frame. If vx
            // drops to 1, current 6 exceeds dest 3, so it becomes 3/3/2 = 0.5.
            destSpeedZoom = Mathf.Abs(sunRb.velocity.x) * speedZoomFactor;

            if (currentSpeedZoom > destSpeedZoom)
                currentSpeedZoom = destSpeedZoom / speedZoomSmoothnessFactor / speedZoomInSmoothness;
            else
                currentSpeedZoom = destSpeedZoom / speedZoomSmoothnessFactor;
            zoomMult -= currentSpeedZoom;
        }

        if (zoomMult > startZ)
            zoomMult = startZ;
        // Both clamps cap how close the camera gets. With the defaults, the second makes -70 the
        // closest depth.
        if (zoomMult > maxZoomIn)
            zoomMult = maxZoomIn;

        targety.z = zoomMult;
        targety.x = transform.position.x;

        float frustumHeight = Mathf.Abs(2.0f * zoomMult * Mathf.Tan(Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad));
        float lowerBound = bottom.y + frustumHeight / 2;
        if (targety.y < lowerBound)
            targety.y = lowerBound;
        // Each frame, y and z cover camSpeedSmoothFactor of the remaining gap, 3% at 0.03. x is
        // taken as TrackPlayer left it.
        float speedYtoTarget = (transform.position.y - targety.y) * camSpeedSmoothFactor;
        float speedZtoTarget = (transform.position.z - targety.z) * camSpeedSmoothFactor;

        if (StartGame) 
        {
            StartGame = false;
            transform.position = targety;
        }
        else
            transform.position = new Vector3(targety.x, transform.position.y - speedYtoTarget, transform.position.z - speedZtoTarget);

        // The far plane tracks depth, e.g. 106 at z -70.
        Camera.main.farClipPlane = (-transform.position.z) + 36;
    }
}
