using UnityEngine;

[System.Serializable]
public class scoreboardController : MonoBehaviour
{
	
	public GameObject _scoreboardGeom;
	
	[System.NonSerialized]
	public static GameObject scoreboardGeom;
	
	//--------------
	
	public virtual void Awake ()
	{
		scoreboardGeom = this._scoreboardGeom;
	}
	
	//--------------
	
	// The board fills the width between the two bottom buttons, from under the pipe counter down to
	// the bottom padding; guiController places the counter's centre 0.15 of its size below its top.
	public static void setup (float guiWidth, float guiHeight, float pipeCounterSize, float buttonSize, float guiPadding)
	{
		float width = guiWidth - 2 * (buttonSize + 2 * guiPadding);
		float top = (guiHeight * 0.5f) - (pipeCounterSize * 0.3f) - (guiPadding * 3);
		float bottom = -(guiHeight * 0.5f) + guiPadding;
		
		scoreboardGeom.transform.localScale = new Vector3 (width, top - bottom, 1);
		scoreboardGeom.transform.localPosition = new Vector3 (0, (top + bottom) * 0.5f, 0);
	}
	
	//--------------
	
	public static void setGuiFadeTime (float t)
	{
		Color newColor = scoreboardGeom.renderer.material.color;
		newColor.a = t;
		scoreboardGeom.renderer.material.color = newColor;
	}
	
	//--------------
	
	public static void guiHidden ()
	{
		scoreboardGeom.SetActive (false);
	}
	
	//--------------
	
	public static void guiPrepForShow ()
	{
		scoreboardGeom.SetActive (true);
	}
	
	//--------------
	
}
