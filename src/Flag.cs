/*
 * Positions a labelled flag over a block and drives its animations and tutorial hints. SetParent
 * must come before Initialize, because Initialize positions the flag only when a parent exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class Flag : MonoBehaviour
{
	private IBlock parentBlock;
	private GameObject parentGo;
	private Collider2D blockColl;
	private SpriteRenderer sRender;
	private Text textBox;
	public float height;

	public float baseOffset = 1f;
	public GameObject sunGo;
	public GameController gameController;
	private SpriteRenderer sr;
	private Animator flagAnim;
	private int level;

	void Awake(){
		textBox=transform.GetChild (0).GetChild(0).GetComponent<Text>();
		flagAnim = transform.GetComponent<Animator>();
		sr = GetComponent<SpriteRenderer> ();
		height=sr.bounds.size.y;
		sunGo = GameObject.Find("CircleSun");
	}
	
	public void SetLevel(int paramLevel)
	{
		level = paramLevel;
	}
	
	public int GetLevel()
	{
		return level;
	}

	public void PlayLight(){
		flagAnim.Play ("GlowingLight", -1, 0f);
	}

	public void PlayLightStart(){
		flagAnim.Play ("FlagOnStart", -1, 0f);
	}

	public void Initialize(){
		flagAnim.Play ("Flag", -1, 0f);
		if (parentGo) {
			// Places the flag over the block's centre, raised by half the collider height plus
			// baseOffset.
			transform.position = new Vector2(parentGo.transform.position.x,parentGo.transform.position.y+blockColl.bounds.size.y/2f+baseOffset);
		}
	}

	void LateUpdate(){
		if (parentGo && gameController.tutorial.isEnabled) {
			// Once the block's right edge passes left of the sun, the missed hint fires.
			// Otherwise, a flag left of the trigger point fires the see-flag hint.
			if(parentGo.transform.position.x + blockColl.bounds.size.x/2f < sunGo.transform.position.x){
				gameController.tutorial.ShowMissed(false);
			} else if (transform.position.x < gameController.tutorial.positionTrigger.x){
				gameController.tutorial.ShowSeeFlag(false);
			}
		}
	}

	public void SetText (string txt)
	{
		textBox.text = txt;
	}
	public IBlock GetParent(){
		return parentBlock;
	}
	public void SetParent(IBlock parent){
		parentBlock = parent;
		parentGo = parent.GetGameObject();
		transform.parent = parentGo.transform;
		// Dividing by the parent's scale keeps the flag's size as it was before parenting: a scale
		// of 1 under a parent scaled 200 becomes 0.005.
		transform.localScale = new Vector3(transform.localScale.x/parentGo.transform.localScale.x,transform.localScale.y/parentGo.transform.localScale.y,0f);
		transform.localPosition = new Vector3(0f,20f,0f);
		blockColl = parentBlock.GetCollider();
	}
}
