/*
 * A camera that follows "CircleSun". Each unpaused LateUpdate, AdjustZoom targets either the ball
 * or a held position while the ball stays within 2 units of its average. GetTargetPosition turns
 * that target into a camera position, and the camera moves a fraction of the way there.
 * GetTrackSpeed sets the fraction, which is zero while stable. Awake calls AdjustZoom once, before
 * Start sets the depth and seeds trackTarget and stablePos.
 */
using UnityEngine;

public class MainCameraNew : MonoBehaviour
{
    private GameObject sun;
    private Sun sunLogic;
    public bool StartGame;

    private float diff;
    public float startZ = -10;
    public Vector3 speedPerAxes = new Vector3(1, 0.03f, 0.03f);

    [Tooltip("distance entre la position cible et la position de la cam. inferieur a ca, la cam bouge pas. Pour regler la cam qui shake a cause des bounces rapides")]
    public float stopDistance = 5;

    [Tooltip("la distance sur laquelle la vitesse de la cam change. De 0 à stopDistance. rendu a stopDistance la vitesse de la cam est 1 (donc suit la cam en temps reel)")]
    public float smoothDistance = 4;

    [Tooltip("Vitesse maximale de tracking")]
    public float maxTrackSpeed = 0.15f;
    public float zoomOutFactor = 1.5f;
    public float stableTime = 1.5f;
    [Tooltip("Vitesse de track 1=instantané, 0=suit pas.")]
    public float trackSpeed = 0.1f;
    public float minZoomStable = -25;

    public Vector3 lowerLimits = new Vector3(0, -5.4f, -10);

    private float stableTimeCurrent;
    private bool isStable;

    private Vector3 finalPosition;
    private Vector3 stablePos;
    private Vector3 avgPos;
    private Vector3 trackTarget;
    private float timeSinceStable;


    void Start()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, startZ);
        StartGame = true;
        trackTarget = sun.transform.position;
        stablePos = sun.transform.position;
    }

    void Awake()
    {
        sun = GameObject.Find("CircleSun");
        sunLogic = sun.GetComponent<Sun>();

        AdjustZoom();
    }

    void LateUpdate()
    {
        if (Time.timeScale == 0)
            return;
        AdjustZoom();
    }

    public void InstantTrack()
    {
        trackTarget = sun.transform.position;
        transform.position = GetTargetPosition();
    }

    void CheckIsStable_old()
    {
        avgPos = sunLogic.GetAvgPos();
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

    bool CheckIsStable()
    {
        // While stable, the stored anchor is compared instead of a fresh average. The camera
        // therefore holds still until the ball is 2 units away from it.
        if (isStable)
            avgPos = stablePos;
        else
            avgPos = sunLogic.GetAvgPos();

        if ((avgPos - sun.transform.position).magnitude < 2)
        {
            stablePos = avgPos;
            isStable = true;
            timeSinceStable = 0;
            return true;
        }
        else
        {
            // Time since the last stable frame, read by GetTrackSpeed.
            timeSinceStable += Time.deltaTime;
            isStable = false;
            return false;
        }
    }

    Vector3 GetTargetPosition()
    {
        // x follows the target directly. y changes only when the lower-bound rule below applies;
        // otherwise the current y is kept.
        Vector3 targetPos = new Vector3(trackTarget.x, transform.position.y, transform.position.z);
        float zoomMult = ((lowerLimits.y - trackTarget.y) * 0.5f * zoomOutFactor) / Mathf.Tan(Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad);
        if (zoomMult > startZ)
            zoomMult = startZ;
        // Depth is never farther out than lowerLimits.z. With the defaults, startZ and
        // lowerLimits.z are both -10, so depth stays -10.
        targetPos.z = Mathf.Max(zoomMult, lowerLimits.z);

        float frustumHeight = Mathf.Abs(2.0f * targetPos.z * Mathf.Tan(Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad));
        float lowerBound = lowerLimits.y + frustumHeight / 2;
        Vector3 poi = Vector3.Lerp(lowerLimits, trackTarget, 0.7f);
        if (poi.y < lowerBound)
            targetPos.y = lowerBound;
        return targetPos;
    }

    float GetTrackSpeed(Vector3 diff)
    {
        if (isStable)
            return 0;
        float cappedTimeSinceStable = Mathf.Min(timeSinceStable, 0.3f);
        // Ramps linearly over 0.3 s after leaving stability, then caps at maxTrackSpeed. At 0.15 s
        // it gives 0.15*0.15/0.3 = 0.075 of the gap per frame.
        return cappedTimeSinceStable * maxTrackSpeed / 0.3f;
    }

    public void AdjustZoom()
    {
        trackTarget = sun.transform.position;
        if (CheckIsStable())
            trackTarget = stablePos;
        finalPosition = GetTargetPosition();
        Vector3 diff = finalPosition - transform.position;
        // Overwrites the public trackSpeed every frame, so its inspector value does not persist.
        trackSpeed = GetTrackSpeed(diff);
        transform.position = transform.position + diff * trackSpeed;
    }
}
