/*
 * Moves a background ship that waits beside the sun, drifts across the sky and then respawns.
 * Start finds CircleSun and calls initialize, which starts a random timer of 0 to 10 seconds and
 * picks a size and speeds. Until the timer sets Flying, Update holds the ship 100 units to the
 * right of the sun; after that, Move carries it left.
 */
using UnityEngine;
using System.Collections;
public class ShipBG : MonoBehaviour {

    private GameObject sun;
    private bool Flying;
    private IEnumerator coroutine;
    private float Speedx;
    private float Speedy;
    private int layer;
    private Animator animator;
    void Start () {
        sun = GameObject.Find("CircleSun");
        Flying = false;
        animator = GetComponent<Animator>();
        animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
        initialize();
    }

    void initialize()
    {
        float randomTime = Random.Range(0.0f, 10.0f);
        coroutine = Timer(randomTime);
        StartCoroutine(coroutine);
        transform.position = new Vector3(sun.transform.position.x + 80.0f, Random.Range(10.0f, 60.0f), transform.position.z); //Initial size and position
        float randomSize = Random.Range(0.5f, 0.8f);
        transform.localScale = new Vector3(randomSize, randomSize, 0.0f);
        Speedx = Random.Range(0.05f, 0.5f);
        Speedy = Random.Range(-0.2f, 0.2f);
        transform.position = new Vector3(sun.transform.position.x + 60.0f, Random.Range(10.0f, 60.0f), 10.0f); //Initial size and position

    }
    void Update () {
        if (Flying)
        {
            Move();
        }
        else
        {
            transform.position = new Vector3(sun.transform.position.x + 100.0f, transform.position.y, transform.position.z);
        }

        // When x is more than 100 left of the sun, or y falls outside [-50, 100], the ship stops
        // flying and restarts its wait with fresh random values.
        if (transform.position.x < sun.transform.position.x - 100.0f || transform.position.y < -50.0f || transform.position.y > 100.0f)
        {
            Flying = false;
            initialize();
        }
	}

    private IEnumerator Timer(float waitTime)
    {
        while (true)
        {
            yield return new WaitForSeconds(waitTime);
            StopCoroutine(coroutine);
            Flying = true;
        }
    }

    void Move()
    {
        // The ship moves a fixed step each frame, not each second, scaled by timeScale, so a
        // timeScale of 0 freezes it. A positive Speedy moves it down.
        transform.position = new Vector3(transform.position.x - Speedx * Time.timeScale, transform.position.y - Speedy * Time.timeScale, transform.position.z);
    }
}
