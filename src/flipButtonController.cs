/*
 * Turns a button between its two sides, either at once or over flipDuration seconds. An animated
 * showSide starts from the current state, even partway through a turn. Update then eases toward
 * the new side with SmoothStep until the time runs out. Without animation it jumps and cancels any
 * turn under way. Example: a flip from 0 to 1 at 0.15 of its 0.3 s is at SmoothStep 0.5, which is
 * 90 degrees.
 */
using UnityEngine;

[System.Serializable]
public class flipButtonController : MonoBehaviour
{
	
	float flipDuration = 0.3f;
	
	float animationState;
	float flipStartState;
	float flipEndState;
	float flipStartTime;
	bool flipping;
	
	//--------------
	
	public virtual void Update ()
	{
		if (this.flipping) {
			this.manageFlip ();
		}
	}
	
	//--------------
	
	public virtual void showSide (int side, bool animate)
	{
		if (animate) {
			this.flipStartState = this.animationState;
			this.flipEndState = side;
			this.flipStartTime = Time.timeSinceLevelLoad;
			this.flipping = true;
		} else {
			this.flipping = false;
			this.setAnimationState (side);
		}
	}
	
	//--------------
	
	public virtual void manageFlip ()
	{
		float progress = (Time.timeSinceLevelLoad - this.flipStartTime) / this.flipDuration;
		this.setAnimationState (Mathf.SmoothStep (this.flipStartState, this.flipEndState, progress));
		
		// SmoothStep clamps progress, so the frame that ends the turn lands exactly on the target
		// side.
		if (progress >= 1) {
			this.flipping = false;
		}
	}
	
	//--------------
	
	// 0 shows the front side, 1 the back: the button turns 180 degrees about y.
	public virtual void setAnimationState (float s)
	{
		this.animationState = s;
		
		Vector3 angles = this.transform.localEulerAngles;
		angles.y = 180 * s;
		this.transform.localEulerAngles = angles;
	}
	
	//--------------
	
}
