/*
 * Holds just the shared flag for whether the character moves; togglePause flips it.
 */
using UnityEngine;

[System.Serializable]
public class characterController : MonoBehaviour
{
	
	public static bool characterActive;
	
}
