using UnityEngine;

public class WindowGlow : MonoBehaviour {

	private Animator animator;

	void Awake () {
		animator = GetComponent<Animator> ();
	}

	public void Glow () { //Restarts the glow on every touch
		animator.Play ("Glow", -1, 0f);
	}
}
