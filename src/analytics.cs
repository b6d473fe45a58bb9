using UnityEngine;

// Events go to the log, where an analytics service would take them.
public class analytics
{
	
	public static void trackEvent (string name, float value = -1, string label = null)
	{
		string line = "event " + name;
		if (value != -1) {
			line += " " + value;
		}
		if (label != null) {
			line += " " + label;
		}
		Debug.Log (line);
	}
	
}
