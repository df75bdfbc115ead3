/*
 * Shows frame time and frame rate in the top left corner, smoothing the frame time so the numbers
 * do not jump from frame to frame.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour {
	float deltaTime = 0.0f;
	
	void Update () {
		// Moves a tenth of the way toward each new frame time.
		deltaTime += (Time.deltaTime - deltaTime) * .1f;
	}
	
	void OnGUI () {
		int w = Screen.width, h = Screen.height;
		GUIStyle style = new GUIStyle();
		Rect rect = new Rect(0f, 0f, w, h*2/100);
		style.alignment = TextAnchor.UpperLeft;
		style.fontSize = h * 2 / 50;
		style.normal.textColor = new Color (0f, 0f, 0.5f, 1f);
		float msec = deltaTime * 1000f;
		float fps = 1.0f / deltaTime;
		string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
		GUI.Label(rect, text, style);
	}
}
