using UnityEngine;

using System;
using System.Collections.Generic;

public class touchTracker
{
	
	static Dictionary<GameObject, Action> touchStartCallbacks = new Dictionary<GameObject, Action> ();
	
	//--------------
	
	public static void onTouchStart (GameObject target, Action callback)
	{
		touchStartCallbacks[target] = callback;
	}
	
	//--------------
	
	// Called with the object under a new touch; an inactive object is not hit.
	public static void touchStarted (GameObject target)
	{
		Action callback;
		if (target.activeSelf && touchStartCallbacks.TryGetValue (target, out callback)) {
			callback ();
		}
	}
	
	//--------------
	
}
