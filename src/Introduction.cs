/*
 * On Start, sets the camera on this object to clear to a solid background colour, then runs
 * ChooseColor once.
 */
using UnityEngine;


public class Introduction : MonoBehaviour {

	private Camera cam;

	public Color color1;
	public Color color2;
	public Color color3;
	public Color color4;

	public float ColorChangeSpeed;
	// Use this for initialization
	void Start () {
		cam = GetComponent<Camera>();
		cam.clearFlags = CameraClearFlags.SolidColor;
		ChooseColor();
	}
	
	private void  ChooseColor(){
		int select = Random.Range(0, 3);

		switch (select){
		case 0:
			break;
		case 1:
			break;
		case 2:
            break;
		case 3:
			break;
		}
	}
}
