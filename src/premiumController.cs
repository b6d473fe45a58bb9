/*
 * Holds the bird's skin choice: Awake copies inspector references into statics and reads the saved
 * premium flag, so the static methods work only after Awake has run. setTextures puts premium
 * textures on the body and both wing objects when the flag is 1, and normal ones otherwise.
 * wasSuccessfullyPurchased sets and saves the flag, then reapplies the textures, and
 * forceAndroidPremium reaches premium through that same path.
 */
using UnityEngine;

[System.Serializable]
public class premiumController : MonoBehaviour
{
	
	public Texture2D _birdTextureNormal;
	public Texture2D _birdTexturePremium;
	
	public Texture2D _wingsTextureNormal;
	public Texture2D _wingsTexturePremium;
	
	public GameObject _birdBodyGeom;
	public GameObject _birdWingsGeomA;
	public GameObject _birdWingsGeomB;
	
	
	/// <summary>
	/// These statics mirror the underscore fields so static methods can reach them without an
	/// instance.
	/// </summary>
	[System.NonSerialized]
	public static Texture2D birdTextureNormal;
	[System.NonSerialized]
	public static Texture2D birdTexturePremium;
	
	[System.NonSerialized]
	public static Texture2D wingsTextureNormal;
	[System.NonSerialized]
	public static Texture2D wingsTexturePremium;
	
	[System.NonSerialized]
	public static GameObject birdBodyGeom;
	[System.NonSerialized]
	public static GameObject birdWingsGeomA;
	[System.NonSerialized]
	public static GameObject birdWingsGeomB;
	
	[System.NonSerialized]
	public static int isPremium;
	
	
	
	//--------------------
	
	public virtual void Awake ()
	{
		birdTextureNormal = this._birdTextureNormal;
		birdTexturePremium = this._birdTexturePremium;
		
		wingsTextureNormal = this._wingsTextureNormal;
		wingsTexturePremium = this._wingsTexturePremium;
		
		birdBodyGeom = this._birdBodyGeom;
		birdWingsGeomA = this._birdWingsGeomA;
		birdWingsGeomB = this._birdWingsGeomB;

		// GetInt returns 0 when the key was never saved, so a fresh install starts with normal
		// textures.
		isPremium = PlayerPrefs.GetInt ("isPremium");
		
	}
	
	//--------------------
	
	public static void  setTextures ()
	{

		if (isPremium == 1) {
			
			birdBodyGeom.renderer.material.mainTexture = birdTexturePremium;
			
			birdWingsGeomA.renderer.material.mainTexture = wingsTexturePremium;
			
			birdWingsGeomB.renderer.material.mainTexture = wingsTexturePremium;
		} else {
			
			birdBodyGeom.renderer.material.mainTexture = birdTextureNormal;
			
			birdWingsGeomA.renderer.material.mainTexture = wingsTextureNormal;
			
			birdWingsGeomB.renderer.material.mainTexture = wingsTextureNormal;
		}
	}
	
	//--------------------
	
	public static void  wasSuccessfullyPurchased ()
	{
		isPremium = 1;
		PlayerPrefs.SetInt ("isPremium", 1);
		setTextures ();
	}
	
	//--------------------
	
	// This forces android into premium mode
	public static void  forceAndroidPremium ()
	{
		print ("Forcing android into premium mode");
		wasSuccessfullyPurchased ();
	}
	
	//--------------------

}
