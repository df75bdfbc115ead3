/*
 * Relays the sun's collision and trigger events to Sun, but first checks an entering collision for
 * death while the sun is alive.
 */
using UnityEngine;

public class BounceTrigger : MonoBehaviour {
	private Sun sunLogic;
	private GameController gameController;
	// Use this for initialization
	void Start () {
		sunLogic = transform.parent.GetComponent<Sun> ();
		gameController = GameObject.Find ("GameController").GetComponent<GameController> ();	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		if (sunLogic.alive) {
			bool isSideColision = false;
			// A contact normal whose x is at least 0.95 in size counts as a side hit.
			if(coll.contacts[0].normal.x >= 0.95f || coll.contacts[0].normal.x <= -0.95f){
				isSideColision = true;
			}
			// Layer 10 kills on any contact, and layer 8 only on a side hit. A death returns
			// before the event reaches Sun.
			if(coll.gameObject.layer == 10 || (coll.gameObject.layer == 8 && isSideColision)){
				if(gameController.tutorial.CanShowFirstDeath()){
					gameController.tutorial.ShowFirstDeathDelay();
				}			
				else{
					gameController.reloadScene (3f);	
				}
				sunLogic.Die ();
				return;
			} 
		}
		sunLogic.OnCollisionEnter2D_root (coll); 
	}

	void OnCollisionExit2D(Collision2D coll)
	{
		sunLogic.OnCollisionExit2D_root (coll);

	}

	void OnTriggerEnter2D(Collider2D coll){
		sunLogic.OnTriggerEnter2D_root (coll);
	}

	void OnTriggerExit2D(Collider2D coll){
		sunLogic.OnTriggerExit2D_root (coll);
	}
	
}
