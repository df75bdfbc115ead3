/*
 * Slows whatever stays in the water trigger, sinks the water while the sun is alive, and starts or
 * stops the water sound through the root block's controller.
 */
using UnityEngine;

public class BlockWater_Water : MonoBehaviour
{
	public float waterSlow = 0.45f;
	public float deathTime = 1f;
	
	private Sun sun;
	private GameObject goWater;
	private BlockBase parentBlock;
	private bool SoundWater;

	void Awake(){
		parentBlock = transform.root.gameObject.GetComponent<BlockBase> ();
		SoundWater = false;
	}

	void Start ()
	{
		sun = GameObject.Find ("CircleSun").GetComponent<Sun> ();
	}

	void OnTriggerStay2D (Collider2D coll)
	{
		// Velocity is scaled by waterSlow times the step. With 0.45 and a 0.02 step, only 0.9% of
		// the speed is kept each step.
		coll.attachedRigidbody.velocity *= waterSlow * Time.fixedDeltaTime;

		if(sun.alive){
			if(sun.bigFlamePsOn){
				transform.position= new Vector2(transform.position.x, transform.position.y - 4f * Time.fixedDeltaTime);
			}
			else{
				transform.position= new Vector2(transform.position.x, transform.position.y - 1f * Time.fixedDeltaTime);
			}
			if(!parentBlock.gController.soundManager.WaterAS.isPlaying){
				parentBlock.gController.soundManager.PlayWater ();
				// SoundWater marks that this trigger started the sound, so leaving the trigger
				// stops the sound only in that case.
				SoundWater = true;
			}
		}else{
			SoundWater = false;
			parentBlock.gController.soundManager.StopWater();
		}
	}

	void OnTriggerExit2D(Collider2D coll){
		if (SoundWater) {
			parentBlock.gController.soundManager.StopWater();
			SoundWater = false;
		}
	}
}
