/*
 * On any trigger entry while the sun lives, restarts its Palm animation from the beginning and
 * plays one of harp sounds 0 to 5 at random.
 */
using UnityEngine;

public class Harp : MonoBehaviour
{
    private BlockBase parentBlock;
    private Animator Anim;

    private void Awake()
    {
        parentBlock = transform.root.gameObject.GetComponent<BlockBase>();
        Anim = GetComponent<Animator>();
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (parentBlock.gController.sun.alive)
        {
            Anim.Play("Palm", -1, 0f);
            parentBlock.gController.soundManager.PlayHarp(UnityEngine.Random.Range(0, 6));
        }
    }
}
