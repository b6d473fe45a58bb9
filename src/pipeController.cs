/*
 * Places one pipe pair with its bridge pieces, then runs two timed effects from Update: a fade-in
 * that raises material alpha under the sorting shader before switching to the solid one, and a
 * slide that moves the upper and lower pipes apart. placePipe resets all per-pipe state, so the
 * same object can be placed again. The trigger child calls inTriggered, which scores unless ignore
 * was called, then wasTriggered starts the slide and asks layoutEngine to replace the first pipe.
 * setOpacity does nothing while shaderIsSolid is true.
 */
using UnityEngine;

[System.Serializable]
public class pipeController : MonoBehaviour
{
	
	public GameObject pipeUpper;
	public GameObject pipeLower;
	public GameObject pipeSet;
	public GameObject pipeBridget;
	
	public GameObject bridgeDeck;
	public GameObject pipeBase;
	public GameObject railingLeft;
	public GameObject railingRight;
	public GameObject pipePlatform;
	public GameObject groundPlane;
	
	public GameObject[] fadeObjects;

	// Shaders
	public Shader transparentShaderSort;
	public Shader transparentShaderSolid;
	
	bool animatingOut = false;
	float animateOutStartTime;
	float animateOutDuration = 2.2f;
	float pipeMovementDistance = 15;
	
	float pipePositionUpper;
	float pipePositionLower;
	
	bool fadeInActive;
	float fadeInStartTime;
	float fadeInDuration = 2.0f;
	
	bool shaderIsSolid;
	
	/// <summary>
	/// Set by ignore and cleared by placePipe; while set, a trigger neither scores nor restarts the
	/// slide.
	/// </summary>
	bool wasIgnored;
	
	//--------------

	public virtual void Awake ()
	{
		this.fadeInActive = false;
	}
	
	//--------------
	
	public virtual void Update ()
	{
		// The slide only advances while the character is active, but elapsed time is measured from
		// the start time, so time spent inactive still counts toward the 2.2 seconds.
		if (this.animatingOut && characterController.characterActive) {
			this.manageAnimateOut ();
		}
		
		if (this.fadeInActive) {
			this.manageFadeIn ();
		}
	}
	
	//--------------
	
	public virtual void placePipe (float posZ, float posY, float openingDistance, bool fadeIn, string name)
	{
		this.animatingOut = false;

		this.wasIgnored = false;
		
		this.transform.position = new Vector3 (0, 0, posZ);
		
		this.pipeSet.transform.localPosition = new Vector3 (0, posY, 0);
		
		this.pipeBridget.transform.localPosition = new Vector3 (0, -coreController.groundOffset, 0);
		
		// The opening is split evenly around pipeSet: an openingDistance of 4 puts the upper pipe
		// at +2 and the lower at -2.
		this.pipePositionUpper = openingDistance * 0.5f;
		this.pipePositionLower = -openingDistance * 0.5f;
		
		this.pipeUpper.transform.localPosition = new Vector3 (0, this.pipePositionUpper, 0);
		this.pipeLower.transform.localPosition = new Vector3 (0, this.pipePositionLower, 0);
		
		if (fadeIn) {
			// The sorting shader goes on first, because setOpacity returns early while
			// shaderIsSolid is true and would skip the alpha of 0.
			this.setShader (false);

			this.setOpacity (0);

			this.fadeInStartTime = Time.timeSinceLevelLoad;
			this.fadeInActive = true;
		} else {
			this.setShader (true);
		}
	}

	//--------------
	
	public virtual void wasTriggered ()
	{

		if (!coreController.gameplayActive)
			return;

		if (!this.wasIgnored) {
			this.animateOut ();
		}
		
		// Runs for ignored pipes too, so a pipe is replaced whenever its trigger fires during
		// active gameplay.
		layoutEngine.replaceFirstPipe ();
	} 
	
	//--------------
	
	public virtual void animateOut ()
	{
		this.animatingOut = true;
		this.animateOutStartTime = Time.timeSinceLevelLoad;
	}
	
	//--------------

	public virtual void manageAnimateOut ()
	{
		// SmoothStep clamps its input, so after 2.2 seconds progress stays at 1 and each pipe
		// rests 15 units past its offset.
		float progress = Mathf.SmoothStep (0, 1, (Time.timeSinceLevelLoad - this.animateOutStartTime) / this.animateOutDuration);
		float positionUpper = Mathf.SmoothStep (this.pipePositionUpper, (this.pipePositionUpper + this.pipeMovementDistance), (Time.timeSinceLevelLoad - this.animateOutStartTime) / this.animateOutDuration);
		float positionLower = Mathf.SmoothStep (this.pipePositionLower, (this.pipePositionLower - this.pipeMovementDistance), (Time.timeSinceLevelLoad - this.animateOutStartTime) / this.animateOutDuration);
		
		this.pipeUpper.transform.localPosition = new Vector3 (0, positionUpper, 0);
		this.pipeLower.transform.localPosition = new Vector3 (0, positionLower, 0);
		
		if (progress >= 1) {
			this.animatingOut = false;
		}
		
	} 
	
	//--------------
	
	public virtual void setOpacity (float opac)
	{
		
		if (this.shaderIsSolid) {
			return;
		}

		foreach (GameObject g in this.fadeObjects) {
			Color col = g.renderer.material.color;
			col.a = opac;
			g.renderer.material.color = col;
		}
	}
	
	//--------------
	
	public virtual void manageFadeIn ()
	{

		// Reduces to elapsed over duration: 1 second into a 2-second fade gives (100 -
		// 100*1/2)*0.01 = 0.5.
		float progress = ((100 - 100 * (this.fadeInStartTime + this.fadeInDuration - Time.timeSinceLevelLoad) / this.fadeInDuration)) * 0.01f;
		this.setOpacity (progress);
		
		if (progress >= 1) {
			this.fadeInActive = false;
			
			// Alpha is set to exactly 1 before the solid shader goes on, since setOpacity is
			// ignored after the swap.
			this.setOpacity (1);			
			this.setShader (true);
		}
	} 
	
	//--------------
	
	public virtual void setShader (bool useSolidShader)
	{
		this.shaderIsSolid = useSolidShader;
		
		Shader replacementShader = null;
		
		if (useSolidShader) {
			replacementShader = this.transparentShaderSolid;
		} else {
			replacementShader = this.transparentShaderSort;
		}
		
		this.pipeUpper.renderer.material.shader = replacementShader;  
		this.pipeLower.renderer.material.shader = replacementShader;
		
		this.bridgeDeck.renderer.material.shader = replacementShader;
		this.pipeBase.renderer.material.shader = replacementShader;
		this.railingLeft.renderer.material.shader = replacementShader;
		this.railingRight.renderer.material.shader = replacementShader;
		this.pipePlatform.renderer.material.shader = replacementShader;
		
		this.groundPlane.renderer.material.shader = replacementShader;
	} 
	
	//--------------
	
	// Bird is in the trigger; this doesn't mean he's between the pipes
	public virtual void inTriggered ()
	{
		if (!this.wasIgnored) {
			coreController.pipePassed ();
		}
		
		this.wasTriggered ();
	}
	
	//--------------
	
	public virtual void ignore ()
	{
		this.animateOut ();
		this.wasIgnored = true;
	}
	
	//--------------

}
