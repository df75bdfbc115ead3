/*
 * While something touches this floor and the left mouse button is held, each contact step gives
 * CircleSun an upward impulse of 2.
 */
using UnityEngine;

public class BlockWater_Floor : MonoBehaviour {
	private Rigidbody2D sunRb;

	void Start () {
		sunRb = GameObject.Find ("CircleSun").GetComponent<Rigidbody2D> ();
	}

	void OnCollisionStay2D(Collision2D coll){
		if (Input.GetMouseButton(0)) {
			sunRb.AddForce(new Vector2(0f, 2f), ForceMode2D.Impulse);
		}				
	}
}
