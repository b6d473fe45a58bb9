/*
 * Keeps the game's shared state in statics and applies it. Awake restores the saved mute state,
 * defaulting to on, without writing it back. Start, run after every Awake, sets up the gui and the
 * premium textures before switching gameplay and the character on. manageMute keeps muteState and
 * the listener volume in step and writes PlayerPrefs only when told to save.
 */
using UnityEngine;

[System.Serializable]
public class coreController : MonoBehaviour
{
	
	public static int off = 0;
	public static int on = 1;
	
	public static int left = 0;
	public static int right = 1;
	
	public static float groundOffset;
	
	public static bool gameplayActive;
	
	public static int numPassed;
	public static int numGamesThisSession;
	public static int numTotalGames;
	
	public static int handedness = right;
	public static int muteState;
	
	//--------------
	
	public virtual void Awake ()
	{
		manageMute (PlayerPrefs.GetInt ("muteState", on), false);
	}
	
	//--------------
	
	public virtual void Start ()
	{
		guiController.setup ();
		premiumController.setTextures ();
		
		gameplayActive = true;
		characterController.characterActive = true;
	}
	
	//--------------
	
	public static void pipePassed ()
	{
		numPassed++;
	}
	
	//--------------
	
	public static void togglePause ()
	{
		characterController.characterActive = !characterController.characterActive;
	}
	
	//--------------
	
	public static void manageMute (int state, bool save)
	{
		muteState = state;
		// Any state other than on silences the listener.
		AudioListener.volume = (state == on) ? 1 : 0;
		
		if (save) {
			PlayerPrefs.SetInt ("muteState", state);
		}
	}
	
	//--------------
	
}
