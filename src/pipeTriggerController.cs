/*
 * Forwards trigger entries to the pipeController on parentObject, which Awake caches once; only
 * colliders whose name contains "characterGeometry" are passed on.
 */
using UnityEngine;

[System.Serializable]
public class pipeTriggerController : MonoBehaviour
{
	
	public GameObject parentObject;
	
	private pipeController parentController;
	
	//--------------
	
	public virtual void Awake ()
	{
		this.parentController = (pipeController)this.parentObject.GetComponent (typeof(pipeController));
	}
	
	//--------------
	
	public virtual void Update ()
	{
	}

	//--------------

	public virtual void OnTriggerEnter (Collider trigger)
	{
		if (trigger.name.Contains ("characterGeometry")) {
			this.parentController.inTriggered ();
		}
	}
	
	//--------------
	
}
