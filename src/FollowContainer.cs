/*
 * A component with empty Start and Update, so it adds no behaviour of its own.
 */
using UnityEngine;

public class FollowContainer: MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
}
