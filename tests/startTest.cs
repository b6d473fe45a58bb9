using UnityEngine;
using Xunit;

public class startTest : sceneTest
{
	
	[Fact]
	public void startLaysOutGuiPipesAndTextures ()
	{
		Assert.True (coreController.gameplayActive);
		Assert.True (characterController.characterActive);
		
		// right-handed with sound on: mute button on the right showing side 0
		Assert.Equal (guiController.rightButtonPos.x, scene.find ("muteButton").transform.localPosition.x);
		Assert.Equal (guiController.leftButtonPos.x, scene.find ("pauseInfoButton").transform.localPosition.x);
		Assert.Equal (0, scene.find ("muteButton").transform.localEulerAngles.y);
		
		// a row along z, one spacing apart, the first behind the character
		for (int i = 0; i < 4; i++) {
			Assert.Equal ((i - 1) * layoutEngine.pipeSpacing, scene.find ("pipe" + (i + 1)).transform.position.z);
		}
		
		Assert.Equal ("birdNormal", scene.find ("birdBody").renderer.material.mainTexture.name);
		Assert.False (interstitialGuiController.interstitialVisible);
		
		// a saved mute is restored on the next start
		coreController.manageMute (coreController.off, true);
		scene.load (serverUrl);
		Assert.Equal (0, AudioListener.volume);
		Assert.Equal (180, scene.find ("muteButton").transform.localEulerAngles.y);
	}
	
}
