using UnityEngine;

public class UIBasic : MonoBehaviour {

	protected virtual void Awake(){
	}

	// Use this for initialization
	protected virtual void Start () {
		
	}
}
