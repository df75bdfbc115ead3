/*
 * Drives a composite block: a "Log" body whose child fragments are regenerated or hidden, plus two
 * alternative top pieces (Top, Top2) and a Jump piece under Top. Awake caches these children and
 * the Log collider. Initialize scales them and applies a state through SetState, and SetPos places
 * the root and rests the Log on the floor height. Fragment collisions report back through Explodes
 * and the shared sound manager, while the IBlock members pass straight through to the inherited
 * BlockBase methods.
 */
using UnityEngine;

//New 3 blocks in 1
public class MultiBlock : BlockBase, IBlock
{
    public Vector3 size;
    private float maxScale;
    private float mfX;
    public Vector3 position;
    private GameObject goMain;
    private GameObject Top;
    private GameObject Top2;
    private GameObject Jump;
    public ParticleSystem explosion;
    public Transform MainTransform;
    public int height = 1;
    public float speedForce = 0.0001f; // базовое значение 0.0001
    public float bounceEdgeHeight = 0.11f;

    void Awake()
    {
        SetBasics();
        // The child names are fixed: if "Log", "Top", "Top2", "Top/Jump" or "Explosion" is absent,
        // Find returns null and Awake throws.
        goMain = transform.Find("Log").gameObject;
        Top = transform.Find("Top").gameObject;
        Top2 = transform.Find("Top2").gameObject;
        Jump = transform.Find("Top/Jump").gameObject;
        MainTransform = goMain.transform;
        selfColl = goMain.GetComponent<Collider2D>();
        explosion = transform.Find("Explosion").GetComponent<ParticleSystem>();
    }

    public void Initialize(float width, float height, int blockState)
    {
        LoadComponents();

        goMain.transform.localScale = new Vector2(width, height);
        // Both top pieces are scaled uniformly by width, so their height follows the block's width
        // and ignores the height argument.
        Top.transform.localScale = new Vector2(width, width);
        Top2.transform.localScale = new Vector2(width, width);
        SetState(blockState);
     }

    public void SetState(int blockState)
    {
        // State 0 shows Top2 and refills the fragments, state 1 shows Top and refills them, and
        // state 2 shows Top with Jump and hides every fragment; any other value changes nothing.
        switch(blockState)
        {
            case 0:
                Top.SetActive(false);
                Top2.SetActive(true);
                Jump.SetActive(false);
                // Every child of Log is expected to carry a MultiBlock_Frag; Regen re-rolls each
                // one, so a fragment may come back hidden or hard.
                foreach (Transform child in goMain.transform)
		        {
			        MultiBlock_Frag mb = child.gameObject.GetComponent<MultiBlock_Frag>();
                    mb.Regen();
                }
                break;
            case 1:
                Top.SetActive(true);
                Top2.SetActive(false);
                Jump.SetActive(false);
                foreach (Transform child in goMain.transform)
		        {
			        MultiBlock_Frag mb = child.gameObject.GetComponent<MultiBlock_Frag>();
                    mb.Regen();
                }
                break;
            case 2:
                Debug.Log("Red");
                Top.SetActive(true);
                Top2.SetActive(false);
                Jump.SetActive(true);
                foreach (Transform child in goMain.transform)
		        {
			        MultiBlock_Frag mb = child.gameObject.GetComponent<MultiBlock_Frag>();
                    mb.Hide();
                }
                break;
            default:
                break;
        }
    }

    public void SetPos(float x, float y)
    {
        position = transform.position = new Vector2(x, y);
        // The Log keeps its x and its center is lifted by localScale.y / 200 above the inherited
        // floorposition: with localScale.y 40 it sits at floorposition + 0.2.
        goMain.transform.position = new Vector2(
            goMain.transform.position.x,
            floorposition + goMain.transform.localScale.y / 200
        );
        // Both tops sit at local height 72 under the root, whatever the Log's scale.
        Top.transform.localPosition = new Vector2(0, 72);
        Top2.transform.localPosition = new Vector2(0, 72);
    }

    public Vector3 GetSize()
    {
        return selfColl.bounds.size;
    }

    public GameObject GetGameObject()
    {
        return goMain;
    }

    public Transform GetTransform()
    {
        return MainTransform;
    }

    public void touchMe(Collision2D coll)
    {
        // Each touch increments the inherited counter and plays one random sound.
        numberOfTouched++;
        gController.soundManager.PlayRandomSound();
    }

    public void Explodes(Vector2 where)
    {
        // One particle system is shared by all fragments, so each new hit moves it and restarts it
        // from time zero.
        explosion.transform.position = new Vector2(where.x, where.y);
        explosion.time = 0f;
        explosion.Play();
    }

    // IBlock interface

    int IBlock.GetBlockWidth()
    {
        // These explicit IBlock members are reachable only through an IBlock reference; each
        // forwards to the inherited method of the same name.
        return GetBlockWidth();
    }

    Flag IBlock.GetFlag()
    {
        return GetFlag();
    }

    float IBlock.GetMoveRange()
    {
        return GetMoveRange();
    }

    Vector2 IBlock.GetPosition()
    {
        return GetPosition();
    }

    GameObject IBlock.GetRootGO()
    {
        return GetRootGO();
    }

    int IBlock.GetTouchCount()
    {
        return GetTouchCount();
    }

    void IBlock.SetTouchCount(int touchCountParam)
    {
        SetTouchCount(touchCountParam);
    }

    Collider2D IBlock.GetCollider()
    {
        return GetCollider();
    }

    void IBlock.SetFloorPosition(float fp)
    {
        SetFloorPosition(fp);
    }

    void IBlock.SetFlag(Flag f)
    {
        SetFlag(f);
    }

    void IBlock.SetType(string type)
    {
        SetType(type);
    }

    string IBlock.GetBlockType()
    {
        return GetBlockType();
    }

    bool IBlock.GetIsOccurrence()
    {
        return GetIsOccurrence();
    }

    bool IBlock.GetTouched()
    {
        return GetTouched();
    }

    void IBlock.SetTouched(bool isTouched)
    {
        SetTouched(isTouched);
    }

    void IBlock.SetIsOccurrence(bool isOcc)
    {
        SetIsOccurrence(isOcc);
    }

    void IBlock.SetMaxHeight(float y)
    {
        SetMaxHeight(y);
    }

    void IBlock.SetBlockWidth(int bWidth)
    {
        SetBlockWidth(bWidth);
    }

    void IBlock.SetMovementRange(float range)
    {
        SetMovementRange(range);
    }

    void IBlock.SetRotationSpeed(float rotateSpeed)
    {
        SetRotationSpeed(rotateSpeed);
    }

    void IBlock.IncTouchCount()
    {
        IncTouchCount();
    }
}
