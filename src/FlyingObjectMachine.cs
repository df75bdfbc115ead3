/*
 * Keeps a list of flying objects, created in Start, so CheckQueue must not run before Start.
 * CheckQueue drops the objects whose x lies left of startPos, then adds one while xCursor is short
 * of endPos.x.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlyingObjectMachine: MonoBehaviour
{
	List<FlyingObject> flyingObjects;
	
	// Use this for initialization
	void Start ()
	{
		flyingObjects = new List<FlyingObject> ();
	}
	
	public void CheckQueue (float xCursor, Vector3 startPos, Vector3 endPos)
	{
		for (int f = 0; f < flyingObjects.Count; f++) {
			if (flyingObjects [f].position.x < startPos.x) {
				flyingObjects [f].Remove ();
				flyingObjects.RemoveAt (f);
				f--;
			}
		}
		
		if (xCursor < endPos.x) {
			AddItem ();
		}
	}
	
	void AddItem ()
	{
		
	}
}
