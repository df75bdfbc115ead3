/*
 * Kills the sun when an object named BounceTrigger enters this trigger while the sun is alive, and
 * asks the GameController to reload the scene. The other methods place the floor relative to a
 * stored floor position: SetFloorPosition stores it, Fix tweens the floor to a raised height, and
 * InstantFix jumps there.
 */
using UnityEngine;

public class DeathFloor : MonoBehaviour
{
    Sun sun;

    Collider2D selfColl;

    /// <summary>
    /// Stays 0 until SetFloorPosition is called, so Fix and InstantFix measure from 0 before that.
    /// </summary>
    float floorposition;

    GameController gameController;

    public float moveTime = 2.0f;


    // Use this for initialization
    void Awake()
    {
        selfColl = GetComponent<Collider2D>();
    }

    void Start()
    {
        sun = GameObject.Find("CircleSun").GetComponent<Sun>();
        gameController = GameObject.Find("GameController").GetComponent<GameController>();
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.name == "BounceTrigger" && sun.alive)
        {          
            gameController.reloadScene(3.0f);
            sun.Die();
        }
    }

    public void Fix(float height)
    {
        // The target y is floorposition minus half the collider height plus height. With
        // floorposition 0, a collider 4 units tall and height 1, that gives -1, reached over
        // moveTime seconds.
        LeanTween.moveY(gameObject, floorposition - selfColl.bounds.size.y / 2 + height , moveTime).setEase(LeanTweenType.easeOutQuad);
    }

    public void InstantFix(float height)
    {
        this.transform.position = new Vector3(this.transform.position.x, floorposition - selfColl.bounds.extents.y + height, this.transform.position.z);
    }

    public void SetFloorPosition(float fp)
    {
        floorposition = fp;

        // Puts the floor half its collider height below fp, which is the same position as
        // InstantFix with a height of 0.
        transform.position = new Vector3(transform.position.x, floorposition - selfColl.bounds.extents.y, transform.position.z);
    }
}
