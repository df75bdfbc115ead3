/*
 * Records the position of the object in following on every frame. It also counts retardCurrent
 * down by frame time and refills it to retard whenever it drops below zero.
 */
using UnityEngine;

public class Follow: MonoBehaviour
{
	public GameObject following;
	
	public float retard = 1;
	
	private float retardCurrent = 1;	
	public float stopRange;
	private float velocity;
	
	private float moveDelay;
	
	private Vector3 previousPos;
	private float previousVelocity;
	
	// Use this for initialization
	void Start ()
	{
		// Once detached, moving the old parent no longer carries this object along.
		transform.parent = null;
	}

	float parentVelocity ()
	{
		// This is the distance moved since the last recorded position divided by the frame time.
		return (following.transform.position - previousPos).magnitude / Time.deltaTime;
	}

	void addForce(Vector3 force)
	{
		transform.position+=force*Time.deltaTime;
	}

	void Update()
	{
		previousPos = following.transform.position;

		retardCurrent -=Time.deltaTime;
		if(retardCurrent<0)
		{
			retardCurrent = retard;
		}
	}

}
