/*
 * Follows pipes as the character passes them. Entering a trigger counts a pass and moves the first
 * pipe to the end of the row. The moved pipe starts transparent with the sorting shader and fades
 * in to solid. The passed pipe's halves slide out by 15. An ignored pipe slides apart uncounted
 * but still advances the row. With gameplay off, entering a trigger changes nothing.
 */
using UnityEngine;
using Xunit;

public class pipeTest : sceneTest
{
	
	static Transform part (string name)
	{
		return scene.find (name).transform;
	}
	
	[Fact]
	public void passScoresSlidesApartAndRecyclesTheFirstPipe ()
	{
		scene.enter ("pipe2Trigger");
		Assert.Equal (1, coreController.numPassed);
		// Pipes start at -1, 0, 1 and 2 spacings, so the recycled pipe1 goes to 3 spacings and,
		// later, pipe2 to 4.
		Assert.Equal (3 * layoutEngine.pipeSpacing, part ("pipe1").position.z);
		Assert.Equal (0, scene.find ("pipe1.pipeUpper").renderer.material.color.a);
		Assert.Equal ("transparentSort", scene.find ("pipe1.pipeUpper").renderer.material.shader.name);
		scene.wait (2.3f);
		// The halves start at plus and minus 3 and have slid 15 further apart by 2.3 s.
		Assert.Equal (3 + 15, part ("pipe2.pipeUpper").localPosition.y, 3);
		Assert.Equal (-3 - 15, part ("pipe2.pipeLower").localPosition.y, 3);
		Assert.Equal (1, scene.find ("pipe1.pipeUpper").renderer.material.color.a);
		Assert.Equal ("transparentSolid", scene.find ("pipe1.pipeUpper").renderer.material.shader.name);
		
		// an ignored pipe slides apart uncounted, and the row still moves on
		scene.find ("pipe3").SendMessage ("ignore");
		scene.enter ("pipe3Trigger");
		Assert.Equal (1, coreController.numPassed);
		Assert.Equal (4 * layoutEngine.pipeSpacing, part ("pipe2").position.z);
		scene.wait (2.3f);
		Assert.Equal (3 + 15, part ("pipe3.pipeUpper").localPosition.y, 3);
		
		coreController.gameplayActive = false;
		scene.enter ("pipe4Trigger");
		scene.wait (1);
		// pipe3 is still at its starting spacing, so no pipe was recycled.
		Assert.Equal (layoutEngine.pipeSpacing, part ("pipe3").position.z);
		Assert.Equal (3, part ("pipe4.pipeUpper").localPosition.y);
	}
	
}
