/*
 * Runs the overlay UI as static state that other code reaches directly. Awake copies the
 * Inspector-assigned objects into static fields, and setup then sizes every layer to fill the
 * camera view at its depth, lays out the buttons and registers their touch handlers. After that,
 * Update drives up to three independent timed transitions, each switched on by its own flag: the
 * full-screen fade flag easing toward a target opacity and then firing a callback, the GUI
 * show/hide fade, and the slide of buttons when handedness changes. Awake must run before setup,
 * since setupButtons reads the cached flip button controllers.
 */
using UnityEngine;

[System.Serializable]
public class guiController : MonoBehaviour {
	/// <summary>
	/// Seconds a GUI show or hide takes; manageGuiTransition divides elapsed time by it.
	/// </summary>
	public static float guiFadeDuration = 0.4f;
	
	/// <summary>
	/// Distances from the camera at which each layer is placed; setupCameraMath sizes every layer
	/// to exactly fill the view at its own depth, so a smaller depth sits nearer the camera and in
	/// front of the others.
	/// </summary>
	public static float vignetteDepth = 1f;
	public static float backingFlagDepth = 0.9f;
	public static float guiDepth = 0.7f;
	public static float interstitialDepth = 0.6f;
	public static float fadeFlagDepth = 0.4f;
	
	/// <summary>
	/// Alpha of the backing flag when the GUI is fully shown; setGuiFadeTime lerps from 0 up to
	/// this value.
	/// </summary>
	public static float backingGuiOpacity = 0.35f;
	
	/// <summary>
	/// Seconds the buttons take to slide to their new sides after a handedness change.
	/// </summary>
	public static float handednessUpdateDuration = 1;
	
	public static Color highlightColor = new Color(96/255f, 201/255f, 1, 1);
	
	/// <summary>
	/// The fade flag starts fully opaque, and fadeLastOpacity is set to match so that the first
	/// setFade eases down from 1 instead of jumping.
	/// </summary>
	void Awake(){
		pipeCounterGeom = _pipeCounterGeom;
		pauseInfoGui = _pauseInfoGui;
		muteGui = _muteGui;
		fadeFlag = _fadeFlag;
		backingFlag = _backingFlag;
		guiTopLevel = _guiTopLevel;
		buttonTriggerAvol = _buttonTriggerAvol;
		buttonTriggerBvol = _buttonTriggerBvol;
		buttonTriggerAinfoPause = _buttonTriggerAinfoPause;
		buttonTriggerBinfoPause = _buttonTriggerBinfoPause;
		tapGraphic = _tapGraphic;
		
		// The flip controllers are cached once here because setupButtons and the mute and fade
		// handlers use them on every call.
		muteButtonController = (flipButtonController) muteGui.GetComponent(typeof(flipButtonController));
		pauseInfoButtonController = (flipButtonController) pauseInfoGui.GetComponent(typeof(flipButtonController));

		fadeActive = false;
		guiFadeActive = false;
		
		fadeLastOpacity = 1; // since it's flashed already
		setFlagOpacity(1);
		
		guiVisible = true; // starts on
	}
	
	/// <summary>
	/// The three transitions are independent, so any of them can run in the same frame as the
	/// others.
	/// </summary>
	void Update(){
		if(fadeActive) manageFadeFlag();
		if(guiFadeActive) manageGuiTransition();
		if(handednessUpdating) manageHandednessTransition();
	}
	
	
	/// <summary>
	/// The order matters: setupCameraMath computes the gui, flag and interstitial sizes that
	/// everything after it uses, and setupButtons sets the padding and sizes passed to the
	/// scoreboard. showGui starts a show transition, and setGuiFadeTime(0, true) then forces every
	/// element to the transparent end, bypassing the first-game tap-graphic branch.
	/// </summary>
	public static void setup(){
		
		setupCameraMath();
		
		backingFlag.transform.localScale = new Vector3(backingFlagWidth, backingFlagHeight, 1);
		fadeFlag.transform.localScale = new Vector3(fadeFlagWidth, fadeFlagHeight, 1);		
		
		setupButtons();
		
		scoreboardController.setup(guiWidth, guiHeight, pipeCounterSize, buttonSize, guiPadding);
		
		interstitialGuiController.setup(interstitialWidth, interstitialHeight, interstitialDepth);
		
		showGui();
		
		setGuiFadeTime(0, true);
	}
	
	public static void setupButtons(){
		
		// let's resize the stuff correctly, and then setup the padding based on those sizes
		guiPadding = guiWidth * 0.03f;
		// All sizes are fractions of the visible width, so with guiWidth 1 the padding is 0.03,
		// the buttons 0.1 and the pipe counter 0.4.
		buttonSize = guiWidth * 0.1f;
		pipeCounterSize = guiWidth * 0.4f;
		
		float tapGraphicSize = guiWidth * 0.29f;
		
		pauseInfoGui.transform.localScale = new Vector3(buttonSize, buttonSize, 1);
		muteGui.transform.localScale = new Vector3(buttonSize, buttonSize, 1);
		pipeCounterGeom.transform.localScale = new Vector3(pipeCounterSize, pipeCounterSize, pipeCounterSize);
		
		// A button centre is half a button plus the padding in from the edges. With guiWidth 1 and
		// guiHeight 1.5 the left position is (-0.5 + 0.05 + 0.03, -0.75 + 0.05 + 0.03) = (-0.42,
		// -0.67), and the right one mirrors x to 0.42.
		leftButtonPos = new Vector3(-(guiWidth * 0.5f) + (buttonSize * 0.5f) + guiPadding, -(guiHeight * 0.5f) + (buttonSize * 0.5f) + guiPadding, 0);
		rightButtonPos = new Vector3((guiWidth * 0.5f) - (buttonSize * 0.5f) - guiPadding, -(guiHeight * 0.5f) + (buttonSize * 0.5f) + guiPadding, 0);
		pipeCounterGeom.transform.localPosition = new Vector3(0, (guiHeight * 0.5f) - (pipeCounterSize * 0.15f) - (guiPadding * 2), 0);
		
		
		// Each trigger gets its own touch-start handler: the A/B volume pair unmutes and mutes,
		// the A/B info-pause pair opens info and toggles pause, and a tap on the backing flag
		// hides the GUI.
		touchTracker.onTouchStart(buttonTriggerAvol, unMuteGame);
		touchTracker.onTouchStart(buttonTriggerBvol, muteGame);
		touchTracker.onTouchStart(buttonTriggerAinfoPause, managePauseInfoCB);
		touchTracker.onTouchStart(buttonTriggerBinfoPause, managePausePauseCB);
		touchTracker.onTouchStart(backingFlag, backingFlagCB);
		
		tapGraphic.transform.localScale = new Vector3(tapGraphicSize, tapGraphicSize, tapGraphicSize);
		tapGraphic.transform.localPosition = new Vector3(0, -(guiHeight * 0.2f), 0);
		
		// Left-handed puts pause/info on the right and mute on the left;
		// manageHandednessTransition animates between these same two positions, so both places
		// must agree.
		if(coreController.handedness == coreController.left){
			pauseInfoGui.transform.localPosition = rightButtonPos;
			muteGui.transform.localPosition = leftButtonPos;
		}else{
			pauseInfoGui.transform.localPosition = leftButtonPos;
			muteGui.transform.localPosition = rightButtonPos;
		}
		
		// Side 0 stands for sound on and side 1 for muted, the same mapping the mute handlers use;
		// false here versus true in those handlers is the only difference in the call.
		if(coreController.muteState == coreController.on){
			muteButtonController.showSide(0, false);
		}else{
			muteButtonController.showSide(1, false);
		}
	}
	
	/// <summary>
	/// Each button handler returns early while an interstitial is visible, so taps meant for that
	/// dialog don't also hit the buttons under it.
	/// </summary>
	public static void managePauseInfoCB(){
		if(interstitialGuiController.interstitialVisible) return;
		Application.OpenURL("http://www.gamestudio.example/flappy3d");
		analytics.trackEvent("info_button_clicked");
	}
	
	public static void muteGame(){
		if(interstitialGuiController.interstitialVisible) return;
		
		coreController.manageMute(coreController.off, true);
		muteButtonController.showSide(1, true);
	}
	
	public static void unMuteGame(){
		if(interstitialGuiController.interstitialVisible) return;
		
		coreController.manageMute(coreController.on, true);
		muteButtonController.showSide(0, true);
	}
	
	public static void managePausePauseCB(){
		if(interstitialGuiController.interstitialVisible) return;
		
		coreController.togglePause();
	}
	
	/// <summary>
	/// Returning when already hidden keeps repeated taps from restarting a hide that is in
	/// progress.
	/// </summary>
	public static void backingFlagCB(){
		if(!guiVisible) return;
		hideGui();
	}
	
	
	
	/// <summary>
	/// For a perspective camera, the visible height at distance d is 2·d·tan(fov/2), and the width
	/// is that height times the aspect ratio. With fov 60 and guiDepth 0.7 the height is
	/// 2·0.7·0.577 ≈ 0.808, and at aspect 0.5625 the width is about 0.455.
	/// </summary>
	public static void setupCameraMath(){
		// we are trying to get what gui is visible in a 1x1x1 cube
		guiHeight = 2 * guiDepth * Mathf.Tan( Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad);
		guiWidth = guiHeight * Camera.main.aspect;
		
		backingFlagHeight = 2 * backingFlagDepth * Mathf.Tan( Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad);
		backingFlagWidth = backingFlagHeight * Camera.main.aspect;
		
		fadeFlagHeight = 2 * fadeFlagDepth * Mathf.Tan( Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad);
		fadeFlagWidth = fadeFlagHeight * Camera.main.aspect;
		
		interstitialHeight = 2 * interstitialDepth * Mathf.Tan( Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad);
		interstitialWidth = interstitialHeight * Camera.main.aspect;
		
		guiTopLevel.transform.localPosition = new Vector3(0, 0, guiDepth);
		backingFlag.transform.localPosition = new Vector3(0, 0, backingFlagDepth);
		fadeFlag.transform.localPosition = new Vector3(0, 0, fadeFlagDepth);
	}
	
	
	/// <summary>
	/// fadeIn drives the fade flag's alpha to 0 and fadeOut drives it to 1; the callback runs once
	/// the flag reaches that value.
	/// </summary>
	public static void fadeIn(float duration, Boo.Lang.ICallable callback){
		setFade(0, duration, callback);
	}
	
	public static void fadeOut(float duration, Boo.Lang.ICallable callback){
		setFade(1, duration, callback);
	}
	
	public static void setFade(float finalOpacity, float duration, Boo.Lang.ICallable callback){
		// Starting from the last opacity reached lets a fade that is interrupted midway carry on
		// from the current alpha without a pop. A new call replaces the stored callback, so the
		// earlier one never fires.
		fadeStartOpacity = fadeLastOpacity;
		fadeEndOpacity = finalOpacity;
		fadeActive = true;
		
		fadeStartTime = Time.timeSinceLevelLoad;
		fadeDuration = duration;
		fadeCallback = callback;
	}
	
	public static void manageFadeFlag(){
		
		// SmoothStep clamps its t, so opacity settles at fadeEndOpacity once the duration has
		// passed.
		fadeLastOpacity = Mathf.SmoothStep(fadeStartOpacity, fadeEndOpacity, (Time.timeSinceLevelLoad - fadeStartTime)/(fadeDuration));
		
		// fadeTime is eased progress from 0 to 1 whichever way the opacity is moving, so it serves
		// as the completion test where fadeLastOpacity cannot.
		fadeTime = Mathf.Clamp01(Mathf.SmoothStep(0, 1, (Time.timeSinceLevelLoad - fadeStartTime)/(fadeDuration)));
		
		setFlagOpacity(fadeLastOpacity);
		if(fadeTime >= 1){// done
			// fadeActive is cleared before the callback runs, so the callback can start another
			// fade that is not cancelled here.
			fadeActive = false;
			if(fadeCallback != null) fadeCallback.Call(new object[0]);
		}
	}
	
	public static void setFlagOpacity(float opacity){
		Color newColor = fadeFlag.renderer.material.color;
		newColor.a = opacity;
		fadeFlag.renderer.material.color = newColor;
	}
	
	
	
	// we're also going to manage the visibility of the gui elements and such
	public static void showGui(){
		// Show and hide both restart the clock from guiFadeLastVal, so reversing midway continues
		// from the current alpha. Show re-enables the touch objects at once, so they can be tapped
		// while fading in; hide disables them only when its transition ends.
		guiFadeActive = true;
		guiFadeStartTime = Time.timeSinceLevelLoad;
		guiFadeStartVal = guiFadeLastVal;
		guiFadeEndVal = 1;
		guiVisible = true;
		
		guiPrepForShow();
	}
	
	public static void hideGui(){
		guiFadeActive = true;
		guiFadeStartTime = Time.timeSinceLevelLoad;
		guiFadeStartVal = guiFadeLastVal;
		guiFadeEndVal = 0;
		guiVisible = false;
	}
	
	public static void manageGuiTransition(){
		
		// flashVal is the eased alpha between start and end, and rawVal is the eased progress.
		// When hiding from 1, halfway through both are 0.5; at the end flashVal is 0 for a hide
		// and 1 for a show.
		float flashVal = Mathf.Clamp01( Mathf.SmoothStep(guiFadeStartVal, guiFadeEndVal, (Time.timeSinceLevelLoad-guiFadeStartTime)/(guiFadeDuration)) );
		float rawVal = Mathf.Clamp01( Mathf.SmoothStep(0, 1, (Time.timeSinceLevelLoad-guiFadeStartTime)/(guiFadeDuration)) );
		setGuiFadeTime(flashVal, false);
		
		// The 0.2 threshold tells a finished hide apart from a finished show, so objects are
		// deactivated only after a hide.
		if(rawVal >= 1){
			if(flashVal <= 0.2f) guiHidden(); // this one is in the middle, it avoids problem at the 0
			guiFadeActive = false;
		}
	}
	
	
	public static void guiHidden(){
		setActiveState(false);
		scoreboardController.guiHidden();
	}
	
	public static void guiPrepForShow(){
		setActiveState(true);
		scoreboardController.guiPrepForShow();
	}
	
	/// <summary>
	/// The backing flag and the volume trigger pair are switched together with the scoreboard's own
	/// hide and prep steps.
	/// </summary>
	public static void setActiveState(bool isActive){
		backingFlag.SetActive (isActive);
		buttonTriggerAvol.SetActive (isActive);
		buttonTriggerBvol.SetActive (isActive);
	}
	
	public static void setGuiFadeTime(float t, bool forceDisplay){
		
		// Before the first game of a session, unless forced, only the tap graphic fades, and only
		// for players with fewer than 20 total games; for everyone else it stays at alpha 0. The
		// early return leaves the backing flag, the buttons and the scoreboard untouched.
		if(coreController.numGamesThisSession < 1 && !forceDisplay){ // show the tap guy
			
			if(coreController.numTotalGames < 20){
				float alpha = Mathf.Lerp(0, 1, t);
				Color newColor = tapGraphic.renderer.material.color;
				newColor.a = alpha;
				tapGraphic.renderer.material.color = newColor;
			}else{
				Color newColor = tapGraphic.renderer.material.color;
				newColor.a = 0;
				tapGraphic.renderer.material.color = newColor;
			}
			
			guiFadeLastVal = t;
			return;
		}
		
		// backing flag
		float opacity = Mathf.Lerp(0, backingGuiOpacity, t);
		Color flagColor = backingFlag.renderer.material.color;
		flagColor.a = opacity;
		backingFlag.renderer.material.color = flagColor;
		
		opacity = Mathf.Lerp(0, 1, t);
		Color buttonColorLeft = buttonTriggerAvol.renderer.material.color;
		buttonColorLeft.a = opacity;
		buttonTriggerAvol.renderer.material.color = buttonColorLeft;
		
		// button trigger
		opacity = Mathf.Lerp(0, 1, t);
		Color buttonColor = buttonTriggerBvol.renderer.material.color;
		buttonColor.a = opacity;
		buttonTriggerBvol.renderer.material.color = buttonColor;
		
		// top around tapping
		opacity = 0;
		Color tapGraphicColor = tapGraphic.renderer.material.color;
		tapGraphicColor.a = opacity;
		tapGraphic.renderer.material.color = tapGraphicColor;
		
		scoreboardController.setGuiFadeTime(t);
		
		// The pause/info controller receives the inverse of t, so its animation runs opposite to
		// the fade: 1 when hidden, 0 when fully shown.
		pauseInfoButtonController.setAnimationState(1-t);
		
		guiFadeLastVal = t;
	}
	
	
	// handedness stuff
	public static void updateHandednessButtons(){
		
		// Calls are ignored while a slide is running. coreController.handedness must already hold
		// the new value, because the transition reads it every frame to pick the direction.
		if(handednessUpdating) return;
		
		handednessUpdating = true;
		handednessUpdateStartTime = Time.timeSinceLevelLoad;
	}
	
	public static void manageHandednessTransition(){
		
		// With a duration of 1 and 0.5 seconds elapsed, rawVal is 0.5 and both buttons sit at x =
		// 0, halfway between the two sides.
		float rawVal = Mathf.Clamp01( Mathf.SmoothStep(0, 1, (Time.timeSinceLevelLoad-handednessUpdateStartTime)/(handednessUpdateDuration)) );
		
		float pauseInfoXVal = 0;
		float muteXVal = 0;
		
		if(coreController.handedness == coreController.left){
			pauseInfoXVal = Mathf.Lerp(leftButtonPos.x, rightButtonPos.x, rawVal);
			muteXVal = Mathf.Lerp(rightButtonPos.x, leftButtonPos.x, rawVal);
		}else{
			pauseInfoXVal = Mathf.Lerp(rightButtonPos.x, leftButtonPos.x, rawVal);
			muteXVal = Mathf.Lerp(leftButtonPos.x, rightButtonPos.x, rawVal);
		}
		
		// Only x moves; y and z come from the stored positions, which share the same y and z.
		pauseInfoGui.transform.localPosition = new Vector3(pauseInfoXVal, rightButtonPos.y, rightButtonPos.z);
		muteGui.transform.localPosition = new Vector3(muteXVal, leftButtonPos.y, leftButtonPos.z);
		
		if(rawVal >= 1) handednessUpdating = false;
	}
	
	/// <summary>
	/// Static copies of the Inspector fields below, filled in Awake so the static methods can use
	/// them.
	/// </summary>
	public static GameObject buttonTriggerAvol;
	public static GameObject buttonTriggerBvol;
	public static GameObject buttonTriggerAinfoPause;
	public static GameObject buttonTriggerBinfoPause;
	public static GameObject tapGraphic;
	
	public static GameObject pipeCounterGeom;
	public static GameObject pauseInfoGui;
	public static GameObject muteGui;
	public static GameObject guiTopLevel;
	public static GameObject fadeFlag;
	public static GameObject backingFlag;
	
	public static float guiHeight;
	public static float guiWidth;
	public static float fadeFlagHeight;
	public static float fadeFlagWidth;
	public static float backingFlagHeight;
	public static float backingFlagWidth;
	public static float interstitialHeight;
	public static float interstitialWidth;
	
	/// <summary>
	/// State of the full-screen fade flag transition, written by setFade and advanced by
	/// manageFadeFlag.
	/// </summary>
	public static float fadeDuration;
	public static float fadeStartTime;
	public static bool fadeActive;
	public static Boo.Lang.ICallable fadeCallback;
	public static float fadeStartOpacity;
	public static float fadeEndOpacity;
	public static float fadeLastOpacity;
	public static float fadeTime;
	
	public static bool guiVisible;
	
	public static float guiPadding;
	public static float buttonSize;
	public static float pipeCounterSize;
	
	public static flipButtonController muteButtonController;
	public static flipButtonController pauseInfoButtonController;

	/// <summary>
	/// State of the GUI show/hide transition; guiFadeLastVal is the alpha last applied and the
	/// start point for the next transition.
	/// </summary>
	public static bool guiFadeActive;
	public static float guiFadeStartTime;
	public static float guiFadeStartVal;
	public static float guiFadeEndVal;
	public static float guiFadeLastVal;
	
	public static Vector3 leftButtonPos;
	public static Vector3 rightButtonPos;
	
	public static bool handednessUpdating;
	public static float handednessUpdateStartTime;
	
	
	/// <summary>
	/// Assigned in the Inspector and read only by Awake.
	/// </summary>
	public GameObject _pipeCounterGeom;
	public GameObject _pauseInfoGui;
	public GameObject _muteGui;
	public GameObject _guiTopLevel;
	public GameObject _fadeFlag;
	public GameObject _backingFlag;
	
	public GameObject _tapGraphic;
	
	public GameObject _buttonTriggerAvol;
	public GameObject _buttonTriggerBvol;
	public GameObject _buttonTriggerAinfoPause;
	public GameObject _buttonTriggerBinfoPause;
}
