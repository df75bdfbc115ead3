/*
 * Runs a pooled ghost that paces left and right around the x of the hierarchy root's first child,
 * switching between walking and idle phases that each last a random 1 to 5 seconds. Awake caches
 * the Animator and the two flag children. Initialize must run before the first walk phase, because
 * GhostMove reads goMain, which only Initialize assigns. Update drives the movement every frame.
 * Onflag swaps the plain flag child for the arrived one and lights it.
 */
using UnityEngine;

public class BlackGhost : MonoBehaviour {
	/// <summary>
	/// Keeps the positive speed from Awake, so Initialize can undo the sign flips that turning
	/// leaves in GhostSpeed.
	/// </summary>
	float originalGhostSpeed;
	public float GhostSpeed = 0.02f;
		
	bool GhostWalk;
	/// <summary>
	/// Time.time at which the current walk or wait phase ends.
	/// </summary>
	float WalkDelais;
	
	Animator blackGhostAnim;

    GameObject goMain;
	
	GameObject LocalFlag;
	
	GameObject LocalFlagArrived;
	LineLight LocalFlagArrivedlight;
	
	public GameController gameController;

	void Awake(){		
		blackGhostAnim = transform.GetComponent<Animator>();
		blackGhostAnim.cullingMode = AnimatorCullingMode.CullCompletely;
		
		LocalFlag = transform.GetChild(0).gameObject;
		
		LocalFlagArrived = transform.GetChild(1).gameObject;
		LocalFlagArrivedlight = LocalFlagArrived.GetComponent<LineLight>();
		
		// Forces 0.02 here, overriding any inspector value before it is saved as the original.
		GhostSpeed = 0.02f;
		originalGhostSpeed = GhostSpeed;		
	}
	
	public void Initialize(){
					
		goMain = transform.root.GetChild(0).gameObject;
		
		WalkDelais = Time.time;
                
        transform.position = new Vector2(goMain.transform.position.x, transform.position.y);
        GhostSpeed = originalGhostSpeed;
		
		LocalFlag.SetActive(true);
		LocalFlagArrived.SetActive(false);
		
		// Restores a positive x scale, so the sprite's facing matches the positive speed restored
		// above.
		if (transform.localScale.x < 0) {
			transform.localScale = new Vector2(transform.localScale.x * -1, transform.localScale.y);

		}
		
		
	}//initialize
	
	// Update is called once per frame
	void Update () {	
		GhostMove();		
		if (gameController != null && gameController.tutorial.isEnabled){
			
			// During the tutorial, the checkpoints are hidden every frame while the ghost is past
			// x 30 but still left of the tutorial trigger.
			if(transform.position.x > 30f){
				if(transform.position.x < gameController.tutorial.positionTrigger.x){
					gameController.tutorial.ShowCheckpoints(false);
				}
			}			
		}
	}//update
	
	public void Onflag(int point){
		LocalFlag.SetActive(false);
		LocalFlagArrived.SetActive(true);
		LocalFlagArrivedlight.setblock();
	}//onFlag
	
	public void SetParent(IBlock block){
	}//setparent
		
	void GhostMove(){
		
		// The walk limits are goMain's x plus or minus its x scale / 200, each shifted by the
		// ghost's x scale * 15. For example, with goMain at x 0, goMain x scale 400 and ghost x
		// scale 0.02, the right limit is 2 - 0.3 = 1.7. Reaching a limit mirrors the sprite and
		// negates the speed.
		if(GhostWalk){
			
			//walking
			if(transform.position.x >= goMain.transform.position.x + (goMain.transform.localScale.x / 200) - (transform.localScale.x * 15f)){
				transform.localScale = new Vector2(transform.localScale.x * -1, transform.localScale.y);
				GhostSpeed = GhostSpeed * -1;
			}
			else if(transform.position.x <= goMain.transform.position.x - (goMain.transform.localScale.x / 200) - (transform.localScale.x * 15f)){
				transform.localScale = new Vector2(transform.localScale.x * -1, transform.localScale.y);									
				GhostSpeed = GhostSpeed * -1;
			}
						
			//moving ghost                                                      
            transform.position = new Vector2(transform.position.x + GhostSpeed * Time.timeScale, transform.position.y);
			
			// When the walk phase ends, the animator is frozen and a wait of 1 to 5 seconds
			// begins.
			if(Time.time > WalkDelais){                                
                GhostWalk = false;
                blackGhostAnim.enabled = false;
			
                WalkDelais = Time.time + Random.Range(1f, 5f);
            }
			
		} else {
			//waiting
            if (Time.time > WalkDelais){
                // When the wait ends, walking and animation resume for another 1 to 5 seconds.
                WalkDelais = Time.time + Random.Range(1f, 5f);
                GhostWalk = true;
                blackGhostAnim.enabled = true;
            }
		}//else
	}//ghostMove
}
