/*
 * Fades two sky overlay sprites between colour palettes; each palette gives four corner colours
 * and separate alphas for the front and background overlay. Change queues a new palette as the
 * target. Update waits TimeSecBetweenChanges seconds, then blends from the previous target to the
 * new one a step per frame. ChangeInstant instead applies a palette at once, leaving nothing to
 * blend. Both map envId -1 to palette 0.
 */
using UnityEngine;

[System.Serializable]
public class OverColor
{
	public Color BottomColor1,BottomColor2,TopColor1,TopColor2;
	[Range(0.0f, 1.0f)]
	public float Alpha=0.7f;
	[Range(0.0f, 1.0f)]
	public float AlphaBg=0.7f;

}

public class AmbianceController : MonoBehaviour {
	public int TimeSecBetweenChanges;
	public float ColorChangeSpeed;

	float ColorSpeed;

	SpriteRenderer OverMistBottom;
	SpriteRenderer OverMist;

	public OverColor[] overMistColors;
	OverColor overMistCurrentColor;

	float TimeToReach;
	bool lerping;

	public Color TopColorLeft;
	public Color TopColorRight;
	public Color BottomColorLeft;
	public Color BottomColorRight;
	public float alpha;
	public float alphaBg;


	Color NewTopColorLeft;
	Color NewTopColorRight;
	Color NewBottomColorLeft;
	Color NewBottomColorRight;
	float newAlpha,newAlphaBg;
	GameController gameController;
	Skybox skybox;
	SpriteRenderer skyOver,skyOverBg;

	void Awake(){
		skyOver = GameObject.Find("SkyOver").GetComponent<SpriteRenderer>();
		skyOverBg = GameObject.Find("SkyOverBG1").GetComponent<SpriteRenderer>();
	}

	/// <summary>
	/// Expects overMistCurrentColor to have been set by ChangeInstant or Change beforehand. It
	/// makes start and target equal, so no fade happens until a new target arrives.
	/// </summary>
	void Start () {

		TimeToReach = Time.time + TimeSecBetweenChanges;
		TopColorLeft=overMistCurrentColor.TopColor1;
		TopColorRight=overMistCurrentColor.TopColor2;
		BottomColorLeft=overMistCurrentColor.BottomColor1;
		BottomColorRight=overMistCurrentColor.BottomColor2;
		alpha=overMistCurrentColor.Alpha;
		alphaBg=overMistCurrentColor.AlphaBg;

		NewTopColorLeft = TopColorLeft;
		NewTopColorRight =TopColorRight;
		NewBottomColorLeft = BottomColorLeft;
		NewBottomColorRight =BottomColorRight;
		newAlpha=alpha;
		newAlphaBg=alphaBg;

	}


	/// <summary>
	/// The same four colours go to both overlays; only the alpha differs. Using .material gives
	/// each renderer its own material instance, so the shared asset is left unchanged.
	/// </summary>
	void SetSkyOverColors(Color c1, Color c2 , Color c3, Color c4, float alphaParam, float alphaBgParam ){
		skyOver.material.SetColor("_Color1",c1);
		skyOver.material.SetColor("_Color2",c2);
		skyOver.material.SetColor("_Color3",c3);
		skyOver.material.SetColor("_Color4",c4);
		skyOver.material.SetFloat("_Alpha",alphaParam);

		skyOverBg.material.SetColor("_Color1",c1);
		skyOverBg.material.SetColor("_Color2",c2);
		skyOverBg.material.SetColor("_Color3",c3);
		skyOverBg.material.SetColor("_Color4",c4);
		skyOverBg.material.SetFloat("_Alpha",alphaBgParam);
	}
	public void ChangeInstant(int envId){
		if(envId==-1){
			envId=0;
		}
		overMistCurrentColor=overMistColors[envId];

		TopColorLeft=overMistCurrentColor.TopColor1;
		TopColorRight=overMistCurrentColor.TopColor2;
		BottomColorLeft=overMistCurrentColor.BottomColor1;
		BottomColorRight=overMistCurrentColor.BottomColor2;
		alpha=overMistCurrentColor.Alpha;
		alphaBg=overMistCurrentColor.AlphaBg;

		NewTopColorLeft = TopColorLeft;
		NewTopColorRight =TopColorRight;
		NewBottomColorLeft = BottomColorLeft;
		NewBottomColorRight =BottomColorRight;
		newAlpha=alpha;
		newAlphaBg=alphaBg;

		SetSkyOverColors(overMistCurrentColor.TopColor1,overMistCurrentColor.TopColor2,overMistCurrentColor.BottomColor1,overMistCurrentColor.BottomColor2,overMistCurrentColor.Alpha,overMistCurrentColor.AlphaBg);
	}

	public void Change(int envId){

		if(envId==-1){
			envId=0;
		}
		ResetColorBank(envId);
	}

	void Update(){
		if(!lerping){
			if( Time.time > TimeToReach){
				lerping=true;
			}
		}else{
			// Compares what the materials hold rather than the blend factor, so the fade ends once
			// the rendered values match the targets.
			if(	skyOver.material.GetColor ("_Color1") != NewTopColorLeft ||
			   skyOver.material.GetColor ("_Color2") != NewTopColorRight ||
			   skyOver.material.GetColor ("_Color3") != NewBottomColorLeft ||
			   skyOver.material.GetColor ("_Color4") != NewBottomColorRight ||
			   skyOver.material.GetFloat ("_Alpha") != newAlpha ||
			   skyOverBg.material.GetFloat ("_Alpha") != newAlphaBg){

				// Lerp clamps its factor to 1. With ColorChangeSpeed 0.02, the blend reaches the
				// targets after 50 frames and the next frame ends it. A speed of 0 would never
				// finish.
				ColorSpeed+=ColorChangeSpeed;

				Color c1 = Color.Lerp(TopColorLeft,NewTopColorLeft,ColorSpeed);
				Color c2 = Color.Lerp(TopColorRight,NewTopColorRight,ColorSpeed);
				Color c3 = Color.Lerp(BottomColorLeft,NewBottomColorLeft,ColorSpeed);
				Color c4 = Color.Lerp(BottomColorRight,NewBottomColorRight,ColorSpeed);
				float a = Mathf.Lerp(alpha,newAlpha,ColorSpeed);
				float a2 = Mathf.Lerp(alphaBg,newAlphaBg,ColorSpeed);

				SetSkyOverColors(c1,c2,c3,c4,a,a2);
			}else{
				lerping=false;

			}
		}
	}
	void ResetColorBank(int envId){
		// The fade starts from the previous target rather than from whatever a still-running fade
		// is showing. The wait before blending also restarts.
		TimeToReach = Time.time + TimeSecBetweenChanges;
		lerping =false;
		TopColorLeft=NewTopColorLeft;
		TopColorRight= NewTopColorRight;
		BottomColorLeft=NewBottomColorLeft;
		BottomColorRight= NewBottomColorRight;
		alpha=newAlpha;
		alphaBg=newAlphaBg;

		overMistCurrentColor=overMistColors[envId];

		NewTopColorLeft = overMistCurrentColor.TopColor1;
		NewTopColorRight =overMistCurrentColor.TopColor2;
		NewBottomColorLeft = overMistCurrentColor.BottomColor1;
		NewBottomColorRight =overMistCurrentColor.BottomColor2;
		newAlpha=overMistCurrentColor.Alpha;
		newAlphaBg=overMistCurrentColor.AlphaBg;

	
		// Restarting the blend factor at 0 makes the first frames show the start colours.
		ColorSpeed = 0;
	}
}
