/*
 * Randomizes a block's look on each Initialize. Every chimney is switched back on, the scale is
 * reset and flipped vertically half the time, and then one of ten patterns hides some chimneys.
 */
using UnityEngine;

public class CityBlock : MonoBehaviour {

	private GameObject chimney1, chimney2, chimney3, chimney4, chimney5, Pine;

	void Awake(){

		// The first five children are taken as chimneys 1 to 5 in order, so the object needs at
		// least five children.
		chimney1 = transform.GetChild (0).gameObject;
		chimney2 = transform.GetChild (1).gameObject;
		chimney3 = transform.GetChild (2).gameObject;
		chimney4 = transform.GetChild (3).gameObject;
		chimney5 = transform.GetChild (4).gameObject;
	}

	void InitAllChemneys(){
		// Re-enabling every chimney first undoes whatever an earlier Initialize hid.
		chimney5.SetActive (true);
		chimney4.SetActive (true);
		chimney3.SetActive (true);
		chimney2.SetActive (true);
		chimney1.SetActive (true);		
	}

	public void Initialize(){
		InitAllChemneys ();
		// Both take the size of y, so a flip from an earlier call is undone.
		transform.localScale = new Vector2(Mathf.Abs(transform.localScale.y) , Mathf.Abs(transform.localScale.y));
		if (Random.Range(0, 2) == 1) {
			transform.localScale = new Vector2 (transform.localScale.x, transform.localScale.y * -1f);
		}
		// The integer Range excludes 10, so each case from 0 to 9 has a one-in-ten chance. Case 3
		// leaves only chimneys 4 and 5, and case 9 hides all five.
		int val = Random.Range (0, 10);
		switch(val){
			case 0:
				chimney1.SetActive (false);
				break;
			case 1:
				chimney2.SetActive (false);
				break;
			case 2:
				chimney2.SetActive (false);
				chimney1.SetActive (false);
				break;
			case 3:
				chimney3.SetActive (false);
				chimney2.SetActive (false);
				chimney1.SetActive (false);
				break;
			case 4:
				chimney4.SetActive (false);
				chimney3.SetActive (false);
				chimney2.SetActive (false);
				chimney1.SetActive (false);
				break;
			case 5:
				chimney4.SetActive (false);
				break;
			case 6:
				chimney3.SetActive (false);
				break;
			case 7:
				chimney4.SetActive (false);
				chimney3.SetActive (false);
				break;
			case 8:
				chimney5.SetActive (false);
				break;
			case 9:
				chimney5.SetActive (false);
				chimney4.SetActive (false);
				chimney3.SetActive (false);
				chimney2.SetActive (false);
				chimney1.SetActive (false);
				break;
		}
	}
}
