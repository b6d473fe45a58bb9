/*
 * Schedules and answers the interstitial dialogs, handing each one two callbacks for its two
 * choices. triggerAd arms a randomized delay that Update polls before showing the premium offer,
 * and the game's pause is toggled on showing it and again on rejection or on a completed purchase.
 * In the editor a purchase is simulated by a timer that calls purchaseComplete; otherwise the
 * purchase goes to IAPController with that same callback. Leaderboard entries are checked field by
 * field and then posted with a score-derived value.
 */
using UnityEngine;

using System;

[System.Serializable]
public class interstitialController : MonoBehaviour {
	
	/// <summary>
	/// The range is in hundredths of a second, because of the 0.01 factor in triggerAd; with (0, 0)
	/// the ad shows on the next Update.
	/// </summary>
	public static Vector2 adTriggerDelayTimeVariance = new Vector2(0, 0);
	public static float premiumTimeoutDuration = 1;
	
	void Awake(){
		adTriggerActive = false;
		premiumTimeoutActive = false;
		purchaseTriggered = false;
	}
	
	void Update(){
		
		// The flag is cleared before showAd, so each trigger shows the ad once.
		if(adTriggerActive){
			float elapsedRawTime =  Time.timeSinceLevelLoad - adTriggerStartTime;
			if(elapsedRawTime >= adTriggerDelayTime){
				adTriggerActive = false;
				showAd();
			}
		}
		
		if(premiumTimeoutActive){
			managePremiumTimeout();
		}
	}
	
	
	
	public static void managePremiumTimeout(){
		float elapsedRawTime =  Time.timeSinceLevelLoad - premiumTimeoutStartTime;
		if(elapsedRawTime >= premiumTimeoutDuration){
			premiumTimeoutActive = false;
			purchaseComplete();
		}
	}
	
	
	
	
	public static float adTriggerDelayTime;
	public static float adTriggerStartTime;
	public static bool adTriggerActive;
	
	public static bool premiumTimeoutActive;
	public static float premiumTimeoutStartTime;
	public static bool purchaseTriggered;
	
	public static void triggerAd(){
		// For example, a variance of (100, 300) gives a delay of 1 to 3 seconds. Calling again
		// restarts the timer.
		adTriggerDelayTime = UnityEngine.Random.Range(adTriggerDelayTimeVariance[0],adTriggerDelayTimeVariance[1])*0.01f;
		adTriggerStartTime = Time.timeSinceLevelLoad;
		adTriggerActive = true;
	}
	
	public static void showAd(){
		coreController.togglePause();
		// The first callback handles the rejection choice and the second the purchase choice.
		interstitialGuiController.showInterstitial(0, 0.25f, adBypass, purchasePremium);
		analytics.trackEvent("premium_ad_shown", adTriggerDelayTime);
	}
	
	public static void adBypass(){
		print("The player rejected the ad");
		coreController.togglePause();
		analytics.trackEvent("premium_ad_rejected");
	}
	
	public static void purchasePremium(){
		// The guard blocks repeated taps while the editor's simulated purchase is pending;
		// purchaseComplete resets it.
		if(purchaseTriggered){
			return;
		}
		
		analytics.trackEvent("premium_ad_click");
		
		if(Application.isEditor){
			premiumTimeoutActive = true;
			premiumTimeoutStartTime = Time.timeSinceLevelLoad;
			purchaseTriggered = true;
		}else{
			IAPController.purchasePremium(purchaseComplete);
		}
	}
	
	/// <summary>
	/// Runs after a simulated or real purchase: it marks premium, closes the dialog and toggles the
	/// pause that showAd set.
	/// </summary>
	public static void purchaseComplete(){
		premiumController.wasSuccessfullyPurchased();
		
		interstitialGuiController.closeInterstitial();
		coreController.togglePause();
		
		purchaseTriggered = false;
		analytics.trackEvent("premium_ad_success");
		analytics.trackEvent("iap:success");
	}
	
	
	public static void showWorldRecord(){
		interstitialGuiController.showInterstitial(1, 0.4f, ignoreLeaderboard, processLeaderboard);
	}
	
	public static void showLeaderboardAccept(){
		interstitialGuiController.showInterstitial(1, 0.4f, ignoreLeaderboard, processLeaderboard);
	}
	
	public static void ignoreLeaderboard(){
		print("Leaderboard rejected");
		analytics.trackEvent("leaderboard_rejected");
	}
	
	public static void processLeaderboard(){
		// A name still equal to the localized placeholder text counts as not entered, and the tap
		// does nothing.
		if(interstitialGuiController.nameInput == localize.getText("&lt;inset name&gt;")){
			return; // just ignore it
		}
		
		// Email is checked before name. An empty field is filled with a localized prompt and
		// nothing is sent, so each tap reports at most one missing field.
		if(interstitialGuiController.emailInput == string.Empty){
			interstitialGuiController.emailInput = localize.getText("&lt;missing email&gt;");
		}else if(interstitialGuiController.nameInput == string.Empty){
			interstitialGuiController.nameInput = localize.getText("&lt;missing name&gt;");
		}else{
			// A value derived from the score goes along with it, and the result arrives later
			// through leaderboardSubmissionResults.
			string secret = scoreHash.getApiSecret(coreController.numPassed);
			dataController.submitHighScore(coreController.numPassed, interstitialGuiController.nameInput, interstitialGuiController.emailInput, secret, leaderboardSubmissionResults);
		
			analytics.trackEvent("leaderboard_submitted", -1, interstitialGuiController.nameInput);
		}
	}
	
	
	public static void leaderboardSubmissionResults(bool wasSuccessful, string msg){
		if(wasSuccessful){
			// let's try and close this sucker, they shouldn't think it's important to fill the email in
			interstitialGuiController.closeInterstitial();
			analytics.trackEvent("leaderboard_success");
		}else{
			print("THERE WAS AN ERROR");
			print(msg);
			analytics.trackEvent("leaderboard_error", -1, msg);
		}
	}
}
