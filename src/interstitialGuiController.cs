/*
 * Shows one pop-up panel with cancel and accept buttons and routes their touches. Awake copies the
 * wired objects into statics, so setup must come after it. setup stores the size, registers both
 * buttons with touchTracker and starts closed. showInterstitial turns on only the chosen panel and
 * scales it to its share of the height. It also resets the form text and keeps the two callbacks
 * that the buttons will call.
 */
using UnityEngine;

using System;

[System.Serializable]
public class interstitialGuiController : MonoBehaviour
{
	
	public GameObject _interstitialTopLevel;
	public GameObject[] _panels; // 0 the premium ad, 1 the leaderboard
	public GameObject _cancelButton;
	public GameObject _acceptButton;
	
	[System.NonSerialized]
	public static GameObject interstitialTopLevel;
	[System.NonSerialized]
	public static GameObject[] panels;
	[System.NonSerialized]
	public static GameObject cancelButton;
	[System.NonSerialized]
	public static GameObject acceptButton;
	
	public static string nameInput;
	public static string emailInput;
	public static bool interstitialVisible;
	
	static float interstitialWidth;
	static float interstitialHeight;
	
	/// <summary>
	/// Set by each showInterstitial; only the latest pair is kept, and touches call whichever pair
	/// was set last.
	/// </summary>
	static Action cancelCallback;
	static Action acceptCallback;
	
	//--------------
	
	public virtual void Awake ()
	{
		interstitialTopLevel = this._interstitialTopLevel;
		panels = this._panels;
		cancelButton = this._cancelButton;
		acceptButton = this._acceptButton;
	}
	
	//--------------
	
	public static void setup (float width, float height, float depth)
	{
		interstitialWidth = width;
		interstitialHeight = height;
		interstitialTopLevel.transform.localPosition = new Vector3 (0, 0, depth);
		
		touchTracker.onTouchStart (cancelButton, cancelTouched);
		touchTracker.onTouchStart (acceptButton, acceptTouched);
		
		closeInterstitial ();
	}
	
	//--------------
	
	public static void showInterstitial (int type, float heightFraction, Action onCancel, Action onAccept)
	{
		for (int i = 0; i < panels.Length; i++) {
			panels[i].SetActive (i == type);
		}
		// Example: a fraction of 0.5 on a pop-up 10 high makes the panel 5 high, at the full
		// width.
		panels[type].transform.localScale = new Vector3 (interstitialWidth, interstitialHeight * heightFraction, 1);
		
		// Each opening starts the name at its placeholder text and the email empty.
		nameInput = localize.getText ("&lt;inset name&gt;");
		emailInput = string.Empty;
		
		cancelCallback = onCancel;
		acceptCallback = onAccept;
		setVisible (true);
	}
	
	//--------------
	
	public static void closeInterstitial ()
	{
		setVisible (false);
	}
	
	//--------------
	
	// The buttons are switched with the pop-up, so a hidden pop-up takes no touch.
	static void setVisible (bool visible)
	{
		interstitialVisible = visible;
		interstitialTopLevel.SetActive (visible);
		cancelButton.SetActive (visible);
		acceptButton.SetActive (visible);
	}
	
	//--------------
	
	static void cancelTouched ()
	{
		closeInterstitial ();
		// The pop-up closes before the callback runs, so a callback that opens another pop-up
		// leaves it open.
		cancelCallback ();
	}
	
	//--------------
	
	// Whoever accepts closes the pop-up once its work is done.
	static void acceptTouched ()
	{
		acceptCallback ();
	}
	
	//--------------
	
}
