/*
 * Pushes the rigidbody of whatever stays inside its trigger in one direction while the sun is
 * alive, and plays a boost sound on entry while the game is running. The direction comes from
 * angle, or with RandomDir from a random whole-degree angle that Update may pick again on any
 * frame.
 */
using UnityEngine;

public class ForceZone : MonoBehaviour {
    public float force = 8;

    public MainCamera cam;

    public float angle = 90;
    private Vector2 direction;

    public bool RandomDir;
    public bool FollowAngle;

    private int DirectionNumber;

    public AudioClip blockBoost;

    BlockBase parentBlock;

    // Use this for initialization

    void Awake()
    {
        // The BlockBase on the root supplies gController, so the root must carry one.
        parentBlock = transform.root.gameObject.GetComponent<BlockBase>();
    }

    void Start() {
        blockBoost = Resources.Load("Sounds/boost", typeof(AudioClip)) as AudioClip;


        if (RandomDir) {
            DirectionNumber = Random.Range(0, 360);
            direction = ((Quaternion.AngleAxis(DirectionNumber, Vector3.forward) * new Vector3(1, 0))).normalized;
        } else {

            // Rotates the x unit vector by angle degrees about z: 90 gives (0, 1), a push straight
            // up.
            direction = (Quaternion.AngleAxis(angle, Vector3.forward) * new Vector3(1, 0)).normalized;
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (parentBlock.gController.sun.alive == true && parentBlock.gController.gameon)
        {
            parentBlock.gController.soundManager.PlayGameSound(blockBoost,true);
        }
    }

    void OnTriggerStay2D(Collider2D coll) {
        if (parentBlock.gController.sun.alive == true)
        {
            // This runs on every physics step while the collider stays inside, so the push builds
            // up over time.
            coll.attachedRigidbody.AddForce(direction * force);
        }
    }

    void Update()
    {
        // The integer Range excludes 10, so 1 comes up with a chance of 1 in 9 each frame.
        if (RandomDir && Random.Range(1, 10) == 1)
        {
            DirectionNumber = Random.Range(0, 360);
            direction = ((Quaternion.AngleAxis(DirectionNumber, Vector3.forward) * new Vector3(1, 0))).normalized;
        }
    }


}
