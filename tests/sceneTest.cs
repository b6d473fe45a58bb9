using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The scripts keep their state in statics, so no two tests may run at once.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts from a fresh install: no saved settings, right-handed, nothing passed or paid.
public class sceneTest
{
	
	public static string serverUrl = freeLoopbackUrl ();
	public static leaderboardServer server = new leaderboardServer (serverUrl);
	
	public sceneTest ()
	{
		PlayerPrefs.DeleteAll ();
		store.paid = false;
		coreController.handedness = coreController.right;
		coreController.numPassed = 0;
		coreController.numGamesThisSession = 0;
		scene.load (serverUrl);
	}
	
	public static string freeLoopbackUrl ()
	{
		TcpListener probe = new TcpListener (IPAddress.Loopback, 0);
		probe.Start ();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop ();
		return "http://127.0.0.1:" + port + "/";
	}
	
}
