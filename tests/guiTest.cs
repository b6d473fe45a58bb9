/*
 * Drives the gui with taps and frames, then reads back the shared statics and the objects'
 * transforms and alphas. The tests cover the sound and pause buttons, hiding and reshowing the
 * gui, and the handedness swap. Each is checked at a point inside its transition and again once
 * the transition has ended.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class guiTest : sceneTest
{
	
	static float alpha (string name)
	{
		return scene.find (name).renderer.material.color.a;
	}
	
	[Fact]
	public void soundButtonsMuteUnmuteAndFlipButNotUnderThePopup ()
	{
		Transform muteButton = scene.find ("muteButton").transform;
		scene.touch ("soundOffButton");
		Assert.Equal (coreController.off, coreController.muteState);
		Assert.Equal (0, AudioListener.volume);
		// The read uses on as its default, so an unsaved mute cannot pass.
		Assert.Equal (coreController.off, PlayerPrefs.GetInt ("muteState", coreController.on));
		// About halfway through the 0.3 s flip, the button must be strictly between its two sides.
		scene.wait (0.15f);
		Assert.InRange (muteButton.localEulerAngles.y, 1, 179);
		// 0.35 s in all is past the flip's end, so the button rests at exactly 180 degrees.
		scene.wait (0.2f);
		Assert.Equal (180, muteButton.localEulerAngles.y, 3);
		
		scene.touch ("soundOnButton");
		scene.wait (0.35f);
		Assert.Equal (1, AudioListener.volume);
		Assert.Equal (coreController.on, PlayerPrefs.GetInt ("muteState"));
		Assert.Equal (0, muteButton.localEulerAngles.y, 3);
		
		// While the leaderboard pop-up is open, tapping the sound button must leave the sound on.
		interstitialController.showWorldRecord ();
		scene.touch ("soundOffButton");
		Assert.Equal (coreController.on, coreController.muteState);
	}
	
	[Fact]
	public void pauseButtonPausesAndResumesAndInfoButtonOpensThePage ()
	{
		scene.touch ("pauseButton");
		Assert.False (characterController.characterActive);
		scene.touch ("pauseButton");
		Assert.True (characterController.characterActive);
		
		// Debug.Log writes to the console, so redirecting Console.Out around the tap captures the
		// logged URL.
		TextWriter output = Console.Out;
		StringWriter log = new StringWriter ();
		Console.SetOut (log);
		scene.touch ("infoButton");
		Console.SetOut (output);
		Assert.Contains ("OpenURL http://www.gamestudio.example/", log.ToString ());
	}
	
	[Fact]
	public void backingFlagHidesTheGuiAndShowGuiBringsItBack ()
	{
		// first game of the session: only the tap hint fades
		scene.wait (0.5f);
		Assert.Equal (1, alpha ("tapGraphic"), 3);
		scene.touch ("backingFlag");
		scene.wait (0.2f);
		scene.touch ("backingFlag"); // already hiding: not restarted
		scene.wait (0.25f);
		Assert.False (guiController.guiVisible);
		Assert.Equal (0, alpha ("tapGraphic"), 3);
		Assert.Equal (0, alpha ("soundOffButton"));
		// These objects must be inactive; touchTracker ignores inactive targets, as the tap that
		// follows shows.
		foreach (string trigger in new[] { "backingFlag", "soundOnButton", "soundOffButton", "scoreboardGeometry" }) {
			Assert.False (scene.find (trigger).activeSelf);
		}
		scene.touch ("soundOffButton");
		Assert.Equal (coreController.on, coreController.muteState);
		
		// after a game the buttons follow
		coreController.numGamesThisSession = 1;
		guiController.showGui ();
		// showGui reactivates the backing flag at once, before any frame has passed.
		Assert.True (scene.find ("backingFlag").activeSelf);
		scene.wait (0.5f);
		Assert.True (guiController.guiVisible);
		// The backing flag fades up to backingGuiOpacity, not to full opacity.
		Assert.Equal (guiController.backingGuiOpacity, alpha ("backingFlag"), 3);
		Assert.Equal (1, alpha ("soundOffButton"), 3);
	}
	
	[Fact]
	public void handednessChangeSwapsTheButtonsOverTheTransition ()
	{
		Transform pauseInfo = scene.find ("pauseInfoButton").transform;
		coreController.handedness = coreController.left;
		guiController.updateHandednessButtons ();
		scene.wait (0.5f);
		// After 0.5 s the button is strictly between the two positions; after 1.1 s in all it has
		// swapped sides with the mute button.
		Assert.InRange (pauseInfo.localPosition.x, guiController.leftButtonPos.x + 0.01f, guiController.rightButtonPos.x - 0.01f);
		scene.wait (0.6f);
		Assert.Equal (guiController.rightButtonPos.x, pauseInfo.localPosition.x, 3);
		Assert.Equal (guiController.leftButtonPos.x, scene.find ("muteButton").transform.localPosition.x, 3);
	}
	
}
