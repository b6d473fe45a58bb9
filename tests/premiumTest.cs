/*
 * Checks that premium bird and wing textures survive a scene reload, and that the premium ad
 * pauses play until it is dismissed, granting premium only once the store reports a payment.
 */
using UnityEngine;
using Xunit;

public class premiumTest : sceneTest
{
	
	static string texture (string name)
	{
		return scene.find (name).renderer.material.mainTexture.name;
	}
	
	[Fact]
	public void premiumTexturesAreSavedAndRestoredOnTheNextStart ()
	{
		premiumController.forceAndroidPremium ();
		Assert.Equal ("birdPremium", texture ("birdBody"));
		Assert.Equal ("wingsPremium", texture ("birdWingA"));
		Assert.Equal ("wingsPremium", texture ("birdWingB"));
		
		// Reloading within the test keeps saved prefs, since only the base constructor clears
		// them.
		scene.load (serverUrl);
		Assert.Equal ("birdPremium", texture ("birdBody"));
		Assert.Equal ("wingsPremium", texture ("birdWingB"));
	}
	
	[Fact]
	public void premiumAdPausesAndOnlyAPaidPurchaseMakesPremium ()
	{
		interstitialController.triggerAd ();
		// The f suffix matters: 1 / 30 would be integer division and wait zero.
		scene.wait (1 / 30f);
		Assert.False (characterController.characterActive);
		Assert.True (scene.find ("premiumAdPanel").activeSelf);
		Assert.False (scene.find ("leaderboardPanel").activeSelf);
		scene.touch ("cancelButton");
		Assert.True (characterController.characterActive);
		Assert.False (interstitialGuiController.interstitialVisible);
		
		interstitialController.triggerAd ();
		scene.wait (1 / 30f);
		scene.touch ("acceptButton");
		Assert.True (interstitialGuiController.interstitialVisible);
		Assert.False (characterController.characterActive);
		// Accepting alone grants nothing, because the base constructor leaves the store unpaid.
		Assert.Equal (0, premiumController.isPremium);
		
		store.paid = true;
		scene.touch ("acceptButton");
		Assert.Equal ("birdPremium", texture ("birdBody"));
		Assert.False (interstitialGuiController.interstitialVisible);
		Assert.True (characterController.characterActive);
	}
	
}
