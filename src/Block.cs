using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Touch states are held in numberOfTouched. States 0–6 play block sounds, 7 turns the block black
/// and adds a ghost, and 8 is either a flag touch or a ghost pickup.
/// </summary>
public class Block : BlockBase, IBlock {
	#region declarations

	public int height = 1;
	public float speedForce = 0.0001f;
	public float bounceEdgeHeight = 0.11f;
	public List<GameObject> BlackGhostList = new List<GameObject>();
		
	float maxScale;
    float speedscaleBlock;
	float mfX;
	
	Transform WindowBlock;
	GameObject WindowBlockOB;
	float Iniy;
	float startTimeRandom;
	
	GameObject goMain;
	GameObject goWindow;
	SpriteRenderer BlockSR;
	Animator animator;
	WindowGlow SCWindowGlow;
	
	public Transform MainTransform; //tranform of the mainObj of the Block

	//----ShadowBlocks----
	bool blackGhostVisible = false;
	float timeForPingpong = 0f;
	//----	------
	
	//for the first flag --starts
	public GameObject TopText;	
	//for the first flag ----ends
	
	
	//for particle effects --starts
	ParticleSystem TakeGhostParticle;
	GameObject TakeGhostParticleGO;
	//for particle effects --ends
	
	//Drawings reference game object for drawings
	GameObject Drawings;
	
	
	#endregion
	
	#region setup

	/// <summary>
	/// Children are looked up by name. If the prefab lacks Main, Drawings, WindowBlock/Glow or
	/// Canvas, Find returns null and this throws.
	/// </summary>
	void Awake () {
		SetBasics();
					
		goMain = transform.Find ("Main").gameObject;
		
		Drawings = transform.Find ("Drawings").gameObject;
		
		MainTransform = goMain.transform;
		goWindow = transform.Find ("WindowBlock").gameObject;
		GameObject goGlow = goWindow.transform.Find("Glow").gameObject;
		SCWindowGlow = goGlow.GetComponent<WindowGlow>();
		
		selfColl = goMain.GetComponent<Collider2D>();		
		animator = goMain.GetComponent<Animator> ();
		BlockSR = goMain.GetComponent<SpriteRenderer>();
		
			
		TopText = transform.Find ("Canvas").gameObject;
	}//awake
	
	void Start(){
		
		GameObject TempGo;
		// Found by name at Start, so the scene needs an object named TakeGhostParticle that
		// carries a ParticleSystem.
		TempGo = GameObject.Find("TakeGhostParticle");
		SetTakeGhostParticle(TempGo);
	}//start
	
	
	//for particle effects --starts
	public void SetTakeGhostParticle(GameObject paramTakeGhostParticleGO){
		TakeGhostParticleGO = paramTakeGhostParticleGO;
		TakeGhostParticle = TakeGhostParticleGO.GetComponent<ParticleSystem>();
		
	}//-----------
	//for particle effects --Ends
	
	public void Initialize (float width, float height, int blockState) {
	    // Resets touchCount only; the touch state comes from blockState below.
	    LoadComponents();

        goMain.transform.localScale = new Vector2(width, height);

        speedscaleBlock = Random.Range(5f, 10f);

		// Lets a reused block start mid-sequence: 7 starts it black and 8 starts it as a touched
		// flag.
		numberOfTouched = blockState;
		// 221 is the untouched draw order; touched and flag blocks use 502 so they draw above.
		BlockSR.sortingOrder = 221;	
		goMain.layer = LayerMask.NameToLayer ("Block");
		
		//for the first flag --starts
		TopText.SetActive(false);
		//for the first flag ----ends
		
		SetState();		
				
		FixWindowPos();
		
		SetPingpongPosition();
	}//initialize
	
	public void SetState () {
		
		//states of the block
		switch (numberOfTouched) {
		case 0:
			
			//reset the blocks state
			animator.Play ("Base", -1, 1.0f);
			break;
			
		case 1:
			animator.Play ("Base", -1, 1.0f);
			break;
		case 2:
			animator.Play ("Base", -1, 1.0f);
			break;
		case 3:
			animator.Play ("Base", -1, 1.0f);
			break;
		case 4:
			animator.Play ("Base", -1, 1.0f);
			break;
		case 5:
			animator.Play ("Base", -1, 1.0f);
			break;
		case 6:
			animator.Play ("Base", -1, 1.0f);
			break;
		
		case 7://ghost
			animator.SetBool("Black", true);
			break;
			
		case 8://flag
			animator.SetBool ("Touched", true);
			goMain.layer = 0;
			BlockSR.sortingOrder = 502;	
			animator.Play ("Yellow", -1, 1.0f);
			break;
		
		default:
			break;
		}
		
	}//----------

    public override void AddChildItem(GameObject go) {
        // Only a black block (state 7) gets a ghost here.
        if (numberOfTouched == 7) {
            AddBlackGhost();
				
				//for the first flag --starts
				if (gController.userTargetLevel == 3){
					TopText.SetActive(true);
				}				
				//for the first flag ----ends
        }
    } // set the parent for children
	
	public void SetPos (float x, float y) {
	
		//set the position of the container
		transform.position = new Vector2 (x, floorposition + (selfColl.bounds.size.y / 2));

		//calc new min max positions for Ping pong
		moveMinY = Mathf.Max(transform.position.y - moveRange, floorPositionVisible - (selfColl.bounds.size.y / 4));
		// The high point is the resting position, so bobbing only goes downward from rest.
		moveMaxY = floorposition + (selfColl.bounds.size.y / 2);
		
		//calculate and set the size of the drawings
		Drawings.transform.localScale = new Vector2 (goMain.transform.localScale.x / 1.2f,
		                                             goMain.transform.localScale.x / 1.2f);
		
		//the drawings to stand at the center of the block. (x axis)
		//the drawings to be a fixed distance above the block (y axis)
		Drawings.transform.position = new Vector2 (transform.position.x,
												 goMain.transform.position.y + (
													(selfColl.bounds.size.y / 2) - (Drawings.transform.localScale.y / 200) ) - (
													selfColl.bounds.size.x / 12.0f));		

		TopText.transform.localPosition = new Vector2 (0, selfColl.bounds.center.y + 5);
		
		
		FixWindowPos();
		
		//movement initialisation
		SetPingpongPosition ();
		
	}//setter

   
	public Vector3 GetSize () {
		return (selfColl.bounds.size);
	}//getter

	public GameObject GetGameObject () {
		return (goMain);
	}//getter
	
	public Transform GetTransform () {
		return (MainTransform);
	}//getter
	
	void FixWindowPos () {
		// Puts the window 0.31 in from the collider's top-left corner.
		goWindow.transform.position = new Vector2 (goMain.transform.position.x - (selfColl.bounds.size.x / 2) + 0.31f,
		                                            goMain.transform.position.y + (selfColl.bounds.size.y / 2) - 0.31f);
	}//----------

    #endregion

    #region public methods of interest

    public void touchMe(Collision2D coll) {

        //animutations for touching the block
        numberOfTouched += 1;
        switch (numberOfTouched) {
            case 1:
                // Block sound indices 0–4 are used for touches 1–5. Touch 7 plays 5, a ghost
                // pickup plays 7, and a flag plays 6 then 8.
                gController.soundManager.PlayBlock(numberOfTouched - 1);
                gController.soundManager.PlayPlusOneSound();//plus one sound plays on top of the block sound
                SCWindowGlow.Glow();
                break;

            case 2:
                gController.soundManager.PlayPlusOneSound();//plus one sound plays on top of the block sound
                gController.soundManager.PlayBlock(numberOfTouched - 1);
                SCWindowGlow.Glow();
                break;

            case 3:
                gController.soundManager.PlayPlusOneSound();//plus one sound plays on top of the block sound
                gController.soundManager.PlayBlock(numberOfTouched - 1);
                SCWindowGlow.Glow();
                break;

            case 4:
                gController.soundManager.PlayPlusOneSound();//plus one sound plays on top of the block sound
                gController.soundManager.PlayBlock(numberOfTouched - 1);
                SCWindowGlow.Glow();
                break;

            case 5:
                gController.soundManager.PlayPlusOneSound();//plus one sound plays on top of the block sound
                gController.soundManager.PlayBlock(numberOfTouched - 1);
                SCWindowGlow.Glow();
                break;

            case 6:
                gController.soundManager.PlayRandomSound();
                gController.soundManager.PlayPlusOneSound();//plus one sound plays on top of the random sound
                SCWindowGlow.Glow();
                break;

            case 7:
                animator.SetBool("Black", true);
				gController.soundManager.PlayPlusOneSound();//plus one sound plays on top of the random sound				
                gController.soundManager.PlayBlock(5);//ordering the random sounds as last block touch
                gController.soundManager.PlayRandomSound();
                SCWindowGlow.Glow();

                AddBlackGhost();
                break;

            case 8:
                if (flag) {
						
						//prevent point collection if-----
						//...score is 0
						//...if touch count is 1
						if (gController.score != 0 && GetTouchCount() != 1){
							
							//----show ads alert popup before call the flagTouch actions
							int tmpUserTargetLevel = gController.GetUserTargetLevel();
							// Offered only at target levels 2, 5, 8 and so on (level % 3 == 2). It
							// is skipped with unlimited lives or when checkpoint ads are off.
							if(gController.GetIapUnlimitedLives() != 1 && gController.gameClient.GetAdsEnabledCheckpoint() && tmpUserTargetLevel > 0 && tmpUserTargetLevel % 3 == 2 ){
								
								// The callback is set before showing, so the flag actions run only
								// when the ad completes. The state stays 8 meanwhile, so further
								// touches reach the default case.
								gController.adsManager.OnCompleteCallback = OnFlagTouchedAndCloseWindow;
								
								gController.ShowAdsYesNo(gController.adsManager.Show);
								
								gController.soundManager.PlayRandomSound();
							} else {
								OnFlagTouched();								
							}//else
							
						}//if score			
						else { 
							//---if its the first point no flag touch actions:
							gController.soundManager.PlayRandomSound();
							numberOfTouched = numberOfTouched - 1;										
						}//else teh above if
						
                }
                else {
                    // A non-flag block in state 8 is a ghost pickup. The layer change runs even
                    // when no ghost is visible.
                    goMain.layer = 0;
					
					
					gController.soundManager.PlayPlusOneSound();//plus one sound plays on top of the black ghost touch sound
                    gController.soundManager.PlayRandomSound();
                    if (blackGhostVisible) {
                        gController.soundManager.PlayBlock(7);

						//for the first flag --starts
						TopText.SetActive(false);
						//for the first flag ----ends
						
                        BlockSR.sortingOrder = 502;
						animator.SetBool ("Touched", true);
						
						gController.tutorial.HideBox();
						gController.tutorial.ShowFirstGhostDelay();
						
						foreach (GameObject go in BlackGhostList) {
									
							//for particle effects of black ghost --starts													
							TakeGhostParticle.transform.position = go.transform.position;
							//for flipping the particle effects's direction according to ghost --starts
							if(go.transform.localScale.x < 0){
								// Mirrors the shared particle effect to match the ghost's facing.
								TakeGhostParticleGO.transform.localScale = new Vector3(-1,1,1);
							}else {
								TakeGhostParticleGO.transform.localScale = new Vector3(1,1,1);
							}//for flipping the particle effects's direction according to ghost --ends
							
							TakeGhostParticle.Play();
							//for particle effects of black ghost --ends
							
							gController.blockPool.poolGhosts.DestroyObjectPool(go);
							blackGhostVisible = false;
							gController.AddPoints(1);
							
						}//for each
						
						// Cleared after the loop, since removing during foreach would throw.
						BlackGhostList.Clear();
                    }//if
                }//else (flag)
                break;

            default:
                gController.soundManager.PlayRandomSound();
                break;

        }//switch
    }//touchMe


	//private function for adsCallback
	private void OnFlagTouchedAndCloseWindow(){
		gController.HideAdsLoading();
		gController.HideAdsYesNoCancel();
		OnFlagTouched();
	}//onFlagTouchedAndCloseWindow
	
    private void OnFlagTouched() {
        goMain.layer = 0;
		
        // Reads the flag through the root's IBlock, so the root block must have its flag set or
        // this throws.
        IBlock item = transform.root.GetComponent<IBlock>();
        item.GetFlag().PlayLight();
				
        animator.SetBool("Touched", true);
        AddBlackGhost();		
		
		gController.tutorial.HideBox();
		gController.tutorial.ShowFirstLightDelay();
		
		//activate & update childitems
		ActivateChildItems (true);
        
        BlockSR.sortingOrder = 502;	
				
		gController.soundManager.PlayBlock(6);
		gController.soundManager.PlayBlock(8);
        gController.AddPoints(-1);				
		gController.LevelAnalytics ();
	}//onFlagTouched
	
	public void ActivateChildItems (bool withPoints) {
	
		// Flag bookkeeping runs once, however many ghosts are in the list.
		if (withPoints) {
			gController.SetLastTouchedFlag (flag);//pass flag object to be used later for flag count and flag arrow sorting			
			gController.IncFlagCount ();//used for achievements - checking 5 flags in a row in a life (full game play)			
		}//if				
		
		foreach (GameObject go in BlackGhostList) {					
			BlackGhost gBG = go.GetComponent<BlackGhost>();
						
			gBG.Onflag(0);			
		}//foreach
	
	}//method
	
    /// <summary>
    /// Takes a ghost from the pool and parents it to the window before Initialize, which reads
    /// transform.root.
    /// </summary>
    public void AddBlackGhost() {				
		GameObject childItem;		
		childItem = gController.blockPool.poolGhosts.GetObject();
		childItem.SetActive (true);
		childItem.transform.parent = goWindow.transform;
		childItem.transform.localPosition = new Vector2 (0.0f, 0.018f);
		childItem.transform.localScale = new Vector2 (0.03f, 0.03f);
		BlackGhostList.Add (childItem);
		
		blackGhostVisible = true;
		
		BlackGhost gBG = childItem.GetComponent<BlackGhost>();
		gBG.gameController = gController;
				
		gBG.Initialize();
    }//blackghost
	
	void Move () {
		
		if (numberOfTouched == 7) {
			SetPingpongPosition ();
		}
		        
    }//move
	
	/// <summary>
	/// Eases from moveMaxY to moveMinY and back, with period 2 × speedscaleBlock seconds. For
	/// example, 5 gives 5 s down and 5 s up, starting at rest when the timer is 0.
	/// </summary>
	void SetPingpongPosition(){
		//PingPong
		transform.position = new Vector2 (transform.position.x, Mathf.SmoothStep(moveMaxY, moveMinY, Mathf.PingPong(timeForPingpong / speedscaleBlock, 1.0f)));
	}//setPingPongPos
	
    void FixedUpdate() {
		
		if (numberOfTouched == 7) {
			// The timer advances only while black (state 7). SetPos and Initialize place other
			// blocks at rest, or at the point where a black phase stopped.
			timeForPingpong += Time.fixedDeltaTime;			
		}//if
		
		Move();
    }//fixedupdate	
	
	public override void Remove () {
		
        // Let child away as soon as this block is destroyed.
        if (flag != null)
        {
            // Unparented before pooling so the flag is not taken down with this block.
            flag.gameObject.transform.parent = null;
			gController.blockPool.poolFlags.DestroyObjectPool(flag.gameObject);            
			flag = null;
        }//if
		
		
		foreach (GameObject go in BlackGhostList) {
			// Reactivated before returning to the pool, as the ghost is returned active.
			go.SetActive (true);
			go.transform.parent = null;
			gController.blockPool.poolGhosts.DestroyObjectPool(go);
		}//for
				
		BlackGhostList.Clear ();
		
    }//remove
	
	#endregion

    #region IBlock region
    int IBlock.GetBlockWidth() {
        return GetBlockWidth();
    }
    Flag IBlock.GetFlag() {
        return GetFlag();
    }
    float IBlock.GetMoveRange() {
        return GetMoveRange();
    }
    Vector2 IBlock.GetPosition() {
        return GetPosition();
    }
    GameObject IBlock.GetRootGO() {
        return GetRootGO();
    }
    int IBlock.GetTouchCount() {
        return GetTouchCount();
    }
    void IBlock.SetTouchCount(int touchCountParam) {
        SetTouchCount(touchCountParam);
    }
    Collider2D IBlock.GetCollider() {
        return GetCollider();
    }
    void IBlock.SetFloorPosition(float fp) {
        SetFloorPosition(fp);
    }
    void IBlock.SetFlag(Flag f) {
        SetFlag(f);
    }
    void IBlock.SetType(string type) {
        SetType(type);
    }
    string IBlock.GetBlockType() {
        return GetBlockType();
    }
    bool IBlock.GetIsOccurrence() {
        return GetIsOccurrence();
    }
    bool IBlock.GetTouched() {
        return GetTouched();
    }
    void IBlock.SetTouched(bool isTouched) {
        SetTouched(isTouched);
    }
    void IBlock.SetIsOccurrence(bool isOcc) {
        SetIsOccurrence(isOcc);
    }
    void IBlock.SetMaxHeight(float y) {
        SetMaxHeight(y);
    }
    void IBlock.SetBlockWidth(int bWidth) {
        SetBlockWidth(bWidth);
    }
    void IBlock.SetMovementRange(float range) {
        SetMovementRange(range);
    }
    void IBlock.SetRotationSpeed(float rotateSpeed) {
        SetRotationSpeed(rotateSpeed);
    }
    void IBlock.IncTouchCount() {
        IncTouchCount();
    }
    #endregion

   
}//Main
