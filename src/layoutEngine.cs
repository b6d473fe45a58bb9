using UnityEngine;

[System.Serializable]
public class layoutEngine : MonoBehaviour
{
	
	public static float pipeSpacing = 20;
	public static float pipeHeightVariance = 3;
	public static float pipeOpeningDistance = 6;
	
	public GameObject[] _pipes;
	
	// The row runs from pipes[firstPipe] to the pipe just before it, ending at lastPipeZ.
	public static GameObject[] pipes;
	public static int firstPipe;
	public static float lastPipeZ;
	
	//--------------
	
	public virtual void Awake ()
	{
		pipes = this._pipes;
	}
	
	//--------------
	
	public virtual void Start ()
	{
		// The first pipe sits one spacing behind the character, at z 0.
		firstPipe = 0;
		lastPipeZ = -2 * pipeSpacing;
		
		foreach (GameObject pipe in pipes) {
			placeAfterLast (pipe, false);
		}
	}
	
	//--------------
	
	public static void replaceFirstPipe ()
	{
		placeAfterLast (pipes[firstPipe], true);
		firstPipe = (firstPipe + 1) % pipes.Length;
	}
	
	//--------------
	
	static void placeAfterLast (GameObject pipe, bool fadeIn)
	{
		lastPipeZ += pipeSpacing;
		
		pipeController controller = (pipeController)pipe.GetComponent (typeof(pipeController));
		controller.placePipe (lastPipeZ, Random.Range (-pipeHeightVariance, pipeHeightVariance), pipeOpeningDistance, fadeIn, pipe.name);
	}
	
	//--------------
	
}
