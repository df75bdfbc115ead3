/*
 * Handles one breakable fragment of a MultiBlock: Regen rolls whether it is present and whether it
 * is hard, and a collision with a live sun on a soft fragment breaks it and feeds the sun's
 * control time.
 */
using UnityEngine;

public class MultiBlock_Frag : MonoBehaviour
{
	public Sun sun;
    public MultiBlock mb;
    bool Hard;
    SpriteRenderer mySpriteRenderer;
    Bird birdLogic;
    GameObject lightChild;
    Color StartColor;
	
	void Awake()
	{
		// The fragment must sit under a root object that carries a MultiBlock.
		mb = this.transform.root.GetComponent<MultiBlock>();
		lightChild = this.transform.GetChild(0).gameObject;
		mySpriteRenderer = GetComponent<SpriteRenderer>();
		StartColor = mySpriteRenderer.color;
		Regen();
	}
	
	// ищем птицу и Солнце
	void Start () {
		// Objects named "Bird" and "CircleSun" must exist when Start runs.
		birdLogic = GameObject.Find("Bird").GetComponent<Bird>();
		
		sun = GameObject.Find( "CircleSun").GetComponent<Sun>();
	}
	
	void OnCollisionEnter2D(Collision2D coll)
	{
		if (sun.alive && !Hard)
		{
			mb.Explodes(transform.position);
			gameObject.SetActive(false);
			mb.gController.soundManager.PlayBlock(UnityEngine.Random.Range(0, 5));

            // Control time rises by one per broken fragment until it reaches maxControlTime.
            if (sun.currentControlTime < (sun.maxControlTime))
            {
                sun.CheckBirdControlTutorial();
                sun.currentControlTime++;
                birdLogic.SetFuelIndicator(sun.currentControlTime, true);

                if (!sun.controlled)
                {
                    sun.SunShowControlButton();
                }
            }

            if (sun.controlled == true)
            {
                // Вернуть последнее значение скорости перед столкновением
                sun.rb.velocity = sun.lastFixedVelocity;
            }
		}
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);
	}
	
	public void Regen()
	{
		gameObject.SetActive(true);
		lightChild.SetActive(true);
		Hard = false;
		gameObject.layer = LayerMask.NameToLayer("Default");
		mySpriteRenderer.sortingOrder = 520;
		mySpriteRenderer.color = StartColor;
		
		// Range(1, 3) returns 1 or 2, so half the fragments vanish; of the rest, Range(1, 10)
		// gives 1 in 9 a hard black look on the "Block" layer.
		if (UnityEngine.Random.Range(1, 3)==1)
		{
			gameObject.SetActive(false);
		}
		else
		{
			if (UnityEngine.Random.Range(1, 10)==1)
			{
				Hard = true;
				lightChild.SetActive(false);
				mySpriteRenderer .color = new Color(0, 0, 0, 1);
				gameObject.layer = LayerMask.NameToLayer("Block");
				mySpriteRenderer.sortingOrder = 100;
			}
		}
	}
	
	
}
