/*
 * Checks that fadeIn clears the fade flag's alpha and fadeOut fills it. Each fade calls its
 * callback once, and only after the full second.
 */
using Xunit;

public class fadeTest : sceneTest
{
	
	[Fact]
	public void fadeOutCallsBackOnceAtTheEndAndFadeInClears ()
	{
		callback done = new callback ("fadeIn");
		guiController.fadeIn (1, done);
		// 33 frames, just past the one-second fade.
		scene.wait (1.1f);
		Assert.Equal (0, scene.find ("fadeFlag").renderer.material.color.a, 3);
		Assert.Equal (1, done.calls);
		
		done = new callback ("fadeOut");
		guiController.fadeOut (1, done);
		scene.wait (0.5f);
		// Halfway through fadeOut, the alpha is between its ends and the callback has not yet run.
		Assert.InRange (scene.find ("fadeFlag").renderer.material.color.a, 0.1f, 0.9f);
		Assert.Equal (0, done.calls);
		scene.wait (1);
		Assert.Equal (1, scene.find ("fadeFlag").renderer.material.color.a, 3);
		Assert.Equal (1, done.calls);
	}
	
}
