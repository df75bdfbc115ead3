/*
 * On any collision with its collider, adds one to Stats.flyingCount and sets Fly on the root's
 * Animator, which FlyingSquare.FyingOff clears later.
 */
using UnityEngine;

public class FlyingSquareFlyTrigger: MonoBehaviour
{
	private Animator FlyingSquareAN;
	
	private GameController gameController;
	// Use this for initialization
	
	void Start ()
	{
		FlyingSquareAN = this.transform.root.GetComponent<Animator> ();
		
		gameController = GameObject.Find ("GameController").GetComponent<GameController> ();
		
	}
	
	public void OnCollisionEnter2D (Collision2D coll)
	{
		Stats.flyingCount++;
		FlyingSquareAN.SetBool ("Fly", true);
		
		
	}
}
