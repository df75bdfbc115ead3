/*
 * Holds a position that FlyingObjectMachine checks, and the Remove hook it calls.
 */
using UnityEngine;

public class FlyingObject: MonoBehaviour
{
	public Vector3 position;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void Remove ()
	{
		
	}
}
