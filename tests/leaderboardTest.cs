/*
 * Walks the leaderboard form through each accept path. A placeholder or empty name, or a missing
 * email, is answered with a prompt in that field while the pop-up stays open. A failed post also
 * keeps the pop-up open. A post the server takes closes it and stores one score, with the entered
 * name and the numPassed set at the start. Cancel closes the pop-up too.
 */
using Xunit;

public class leaderboardTest : sceneTest
{
	
	[Fact]
	public void formPromptsForWhatIsMissingThenReachesTheServer ()
	{
		coreController.numPassed = 7;
		interstitialController.showWorldRecord ();
		Assert.True (scene.find ("leaderboardPanel").activeSelf);
		
		scene.touch ("acceptButton"); // the placeholder name is dropped
		Assert.Equal ("", interstitialGuiController.emailInput);
		
		interstitialGuiController.nameInput = "Ann";
		scene.touch ("acceptButton");
		Assert.Equal ("&lt;missing email&gt;", interstitialGuiController.emailInput);
		
		interstitialGuiController.emailInput = "ann@example.com";
		interstitialGuiController.nameInput = "";
		scene.touch ("acceptButton");
		Assert.Equal ("&lt;missing name&gt;", interstitialGuiController.nameInput);
		
		interstitialGuiController.nameInput = "Ann";
		dataController.highScoreUrl = freeLoopbackUrl ();
		scene.touch ("acceptButton");
		Assert.True (interstitialGuiController.interstitialVisible);
		
		// Counted just before the post, since the list may already hold scores.
		int kept = server.scores.Count;
		dataController.highScoreUrl = serverUrl;
		scene.touch ("acceptButton");
		Assert.False (interstitialGuiController.interstitialVisible);
		Assert.Equal (kept + 1, server.scores.Count);
		Assert.Equal ("Ann", server.scores[kept]["name"]);
		Assert.Equal ("7", server.scores[kept]["score"]);
		
		interstitialController.showWorldRecord ();
		scene.touch ("cancelButton");
		Assert.False (interstitialGuiController.interstitialVisible);
	}
	
}
