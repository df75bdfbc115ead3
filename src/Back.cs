/*
 * Back is a block whose Main child holds the collider and animator, and whose ExplosionParticles
 * child gives a burst when the block is caught. Awake finds those children and runs the inherited
 * setup. SetPos and SetScale place and size the block, and touchMe counts hits and plays a sound.
 * The explicit IBlock members at the end each forward to the inherited member of the same name.
 */
using UnityEngine;

public class Back : BlockBase, IBlock
{
	public int interval; 


	private Animator animator;

	// crate main 
    private GameObject goMain;

	// reference to explosion object
	private GameObject Explosion;
	private ParticleSystem ExplosionParticlesPS;

	private Vector2 direction;

	/// <summary>
	/// The empty override makes the LoadComponents call in Initialize do nothing here, so Awake
	/// calls base.LoadComponents directly to still run the inherited version.
	/// </summary>
	public override void LoadComponents()
	{
	
	}

	private void Awake()
	{

		// Main is found first because selfColl and animator below are read from it.
		goMain = transform.Find ("Main").gameObject; 

		base.LoadComponents(); 

		SetBasics(); 

		selfColl = goMain.GetComponent<Collider2D>();

		// extra
		Explosion = transform.Find("ExplosionParticles").gameObject;
		ExplosionParticlesPS = Explosion.GetComponent<ParticleSystem>();

		animator = goMain.GetComponent<Animator> (); 
		// CullCompletely stops the Animator entirely while its renderers are off screen.
		animator.cullingMode = AnimatorCullingMode.CullCompletely;

	}



	public void Initialize(float width, float height, int blockState)
	{

		LoadComponents ();
		

	}

	public override void SetScale(Vector2 scale)
	{
		int newScale = 150; 

		// Every Back gets the same 150 by 150 local scale on Main, whatever is passed in.
		goMain.transform.localScale = new Vector2(newScale,newScale); 

	}



	// Use this for initialization
	void Start () {
	    Explosion = transform.Find("ExplosionParticles").gameObject;
        ExplosionParticlesPS = Explosion.GetComponent<ParticleSystem>();
	}
	
	public void CatchBack()
	{
        // Emits 10 particles at once, then starts the system's own emission; BackTouch calls this
        // when something enters its trigger.
        ExplosionParticlesPS.Emit(10);
	    ExplosionParticlesPS.Play();

	}

	// gets colliders bounds which is to be used to get size
	public Vector3 GetSize()
    {
	    return selfColl.bounds.size;
    }

	// gets the main child's transform
	public Transform GetTransform()
	{

		return goMain.transform;
	}

	// gets gameobject
	public GameObject GetGameObject()
	{	
		// Returns the root object, unlike GetTransform, which returns Main's transform.
		return this.gameObject; 
	}

	public void SetPos(float x, float y)
	{
		// sets the position of this game object to param x and (y+3f).  
		transform.position = new Vector2(x,y+3f);
	}

    public void touchMe(Collision2D coll)
	{
		numberOfTouched++; 
		gController.soundManager.PlayRandomSound (); 

	}

	int IBlock.GetBlockWidth() { return GetBlockWidth(); }
	Flag IBlock.GetFlag() { return GetFlag(); }
	float IBlock.GetMoveRange() { return GetMoveRange(); }
	Vector2 IBlock.GetPosition() { return GetPosition(); }
	GameObject IBlock.GetRootGO() { return GetRootGO(); }
	int IBlock.GetTouchCount() { return GetTouchCount(); }
	void IBlock.SetTouchCount(int touchCountParam) { SetTouchCount(touchCountParam); }
	Collider2D IBlock.GetCollider() { return GetCollider(); }
	void IBlock.SetFloorPosition(float fp) { SetFloorPosition(fp); }
	void IBlock.SetFlag(Flag f) { SetFlag(f); }
	void IBlock.SetType(string type) { SetType(type); }
	string IBlock.GetBlockType() { return GetBlockType(); }
	bool IBlock.GetIsOccurrence() { return GetIsOccurrence(); }
	bool IBlock.GetTouched() { return GetTouched(); }
	void IBlock.SetTouched(bool isTouched) { SetTouched(isTouched); }
	void IBlock.SetIsOccurrence(bool isOcc) { SetIsOccurrence(isOcc); }
	void IBlock.SetMaxHeight(float y) { SetMaxHeight(y); }
	void IBlock.SetBlockWidth(int bWidth) { SetBlockWidth(bWidth); }
	void IBlock.SetMovementRange(float range) { SetMovementRange(range); }
	void IBlock.SetRotationSpeed(float rotateSpeed) { SetRotationSpeed(rotateSpeed); }
	void IBlock.IncTouchCount() { IncTouchCount(); }
}
