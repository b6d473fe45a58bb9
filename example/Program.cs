// The host, standing in for the Unity player: scene builds the game's one scene (a named object for
// every inspector field, wired as the editor would), sends Awake then Start, and runs frames of 1/30 s.
// Main starts the leaderboard stand-in on loopback and reads one command a line from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Every other member works on the objects list that load fills, so load must run before find,
/// touch, enter, wait or send. Scripts receive Awake, Start and Update in the order their objects
/// were made, and every Awake finishes before any Start. The statics that Awake copies from fields
/// are therefore set before any Start reads them. After each command, Main prints status, a
/// one-line summary of the game's shared statics. A failing command prints its error first, so one
/// bad line never ends the input loop.
/// </summary>
public class scene
{
	
	/// <summary>
	/// Creation order here is also message order, so scripts made earlier see each Awake, Start and
	/// Update first.
	/// </summary>
	public static List<GameObject> objects;
	/// <summary>
	/// enter passes this collider as the OnTriggerEnter argument, so each trigger sees the
	/// character hit it.
	/// </summary>
	public static Collider characterCollider;
	
	//--------------
	
	public static void load (string highScoreUrl)
	{
		// A new list means a second load never sends messages to the objects of an earlier scene.
		objects = new List<GameObject> ();
		// Flips and fades are timed from timeSinceLevelLoad, so each scene's clock starts again at
		// zero.
		Time.timeSinceLevelLoad = 0;
		
		// 9 / 16f is float division giving 0.5625, a portrait screen; 9 / 16 would be the integer
		// 0.
		make ("mainCamera").AddComponent<Camera> ().aspect = 9 / 16f;
		characterCollider = make ("characterGeometry").AddComponent<Collider> ();
		make ("character").AddComponent<characterController> ();
		make ("core").AddComponent<coreController> ();
		make ("interstitial").AddComponent<interstitialController> ();
		
		guiController gui = make ("gui").AddComponent<guiController> ();
		gui._pipeCounterGeom = make ("pipeCounter");
		gui._pauseInfoGui = make ("pauseInfoButton");
		// Both buttons that turn over get a flipButtonController, whose Update animates the turn.
		gui._pauseInfoGui.AddComponent<flipButtonController> ();
		gui._muteGui = make ("muteButton");
		gui._muteGui.AddComponent<flipButtonController> ();
		gui._guiTopLevel = make ("guiTopLevel");
		gui._fadeFlag = make ("fadeFlag");
		gui._backingFlag = make ("backingFlag");
		gui._tapGraphic = make ("tapGraphic");
		gui._buttonTriggerAvol = make ("soundOnButton");
		gui._buttonTriggerBvol = make ("soundOffButton");
		gui._buttonTriggerAinfoPause = make ("infoButton");
		gui._buttonTriggerBinfoPause = make ("pauseButton");
		
		// scoreboardGeometry is made inside this expression, so it joins the list after
		// scoreboard.
		make ("scoreboard").AddComponent<scoreboardController> ()._scoreboardGeom = make ("scoreboardGeometry");
		
		interstitialGuiController popup = make ("popup").AddComponent<interstitialGuiController> ();
		popup._interstitialTopLevel = make ("interstitialTopLevel");
		// The order matters: showInterstitial picks a panel by index, 0 for the premium ad and 1
		// for the leaderboard.
		popup._panels = new GameObject[] { make ("premiumAdPanel"), make ("leaderboardPanel") };
		popup._cancelButton = make ("cancelButton");
		popup._acceptButton = make ("acceptButton");
		
		premiumController premium = make ("premium").AddComponent<premiumController> ();
		premium._birdTextureNormal = new Texture2D (256, 256) { name = "birdNormal" };
		premium._birdTexturePremium = new Texture2D (256, 256) { name = "birdPremium" };
		premium._wingsTextureNormal = new Texture2D (256, 256) { name = "wingsNormal" };
		premium._wingsTexturePremium = new Texture2D (256, 256) { name = "wingsPremium" };
		premium._birdBodyGeom = make ("birdBody");
		premium._birdWingsGeomA = make ("birdWingA");
		premium._birdWingsGeomB = make ("birdWingB");
		
		// The host's own URL replaces the field's default, and dataController's Awake copies it
		// into the static that posts go to.
		make ("data").AddComponent<dataController> ()._highScoreUrl = highScoreUrl;
		
		// One pair of shaders is shared by all four pipes.
		Shader sortShader = new Shader { name = "transparentSort" };
		Shader solidShader = new Shader { name = "transparentSolid" };
		GameObject[] pipes = new GameObject[4];
		for (int i = 0; i < pipes.Length; i++) {
			pipes[i] = make ("pipe" + (i + 1));
			pipeController pipe = pipes[i].AddComponent<pipeController> ();
			List<GameObject> parts = new List<GameObject> ();
			// Each public GameObject field declared on pipeController itself gets its own object,
			// named like pipe2.pipeUpper, so tests can find parts by name. DeclaredOnly skips
			// inherited fields.
			foreach (FieldInfo field in typeof(pipeController).GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
				// Fields of other types, such as the shaders, are skipped here and set after the
				// loop.
				if (field.FieldType == typeof(GameObject)) {
					parts.Add (make (pipes[i].name + "." + field.Name));
					field.SetValue (pipe, parts[parts.Count - 1]);
				}
			}
			// fadeObjects holds the same part objects as the fields.
			pipe.fadeObjects = parts.ToArray ();
			pipe.transparentShaderSort = sortShader;
			pipe.transparentShaderSolid = solidShader;
			// Each trigger is a separate object, pipe1Trigger to pipe4Trigger, pointing back at
			// its pipe; enter addresses these by name.
			make (pipes[i].name + "Trigger").AddComponent<pipeTriggerController> ().parentObject = pipes[i];
		}
		// layout is made after every pipe, so it gets Awake and Start after each pipe does.
		make ("layout").AddComponent<layoutEngine> ()._pipes = pipes;
		
		// Awake goes to every object before Start goes to any, so statics copied in one script's
		// Awake are ready for another script's Start.
		send ("Awake");
		send ("Start");
	}
	
	//--------------
	
	static GameObject make (string name)
	{
		GameObject made = new GameObject (name);
		objects.Add (made);
		return made;
	}
	
	static void send (string message)
	{
		foreach (GameObject target in objects) {
			// The GameObject finds the method by name on each component; components without it are
			// passed over.
			target.SendMessage (message);
		}
	}
	
	public static GameObject find (string name)
	{
		// The first match is returned; names made by load are all distinct.
		GameObject found = objects.Find (o => o.name == name);
		// Failing loudly turns a mistyped name in a command into an error line, not a null
		// reference later.
		if (found == null) {
			throw new ArgumentException ("no object " + name);
		}
		return found;
	}
	
	//--------------
	
	public static void wait (float seconds)
	{
		// The frame count is rounded. For example, 1.1 s runs 33 frames and 0.5 s runs 15, while
		// anything under 1/60 s runs none.
		for (int frame = 0; frame < Math.Round (seconds * 30); frame++) {
			// Time moves before Update, so the first frame already sees 1/30 s elapsed.
			Time.timeSinceLevelLoad += 1 / 30f;
			send ("Update");
		}
	}
	
	public static void touch (string name)
	{
		// The tap goes through touchTracker, so an inactive object, or one with no callback, does
		// nothing.
		touchTracker.touchStarted (find (name));
	}
	
	public static void enter (string trigger)
	{
		find (trigger).SendMessage ("OnTriggerEnter", characterCollider);
	}
	
	public static string status ()
	{
		// Sound reads "on" only when muteState equals coreController.on; any other value shows as
		// "off".
		return "passed " + coreController.numPassed
			+ " | sound " + (coreController.muteState == coreController.on ? "on" : "off")
			+ " | character " + (characterController.characterActive ? "active" : "paused")
			+ " | gui " + (guiController.guiVisible ? "visible" : "hidden")
			+ " | popup " + (interstitialGuiController.interstitialVisible ? "open" : "closed")
			+ " | premium " + (premiumController.isPremium == 1 ? "yes" : "no");
	}
	
	//--------------
	
}

// What the game's other scripts hand in to fadeIn and fadeOut: logs each call and counts it.
public class callback : Boo.Lang.ICallable
{
	
	public int calls;
	string label;
	
	public callback (string label)
	{
		this.label = label;
	}
	
	/// <summary>
	/// The arguments are ignored and null is returned, so the counter works whatever a script hands
	/// it.
	/// </summary>
	public object Call (object[] args)
	{
		this.calls++;
		Debug.Log ("callback " + this.label);
		return null;
	}
	
}

public class Program
{
	
	public static void Main (string[] args)
	{
		// The port is the first argument, or 5080; the same URL serves the server and receives the
		// game's posts.
		string url = "http://127.0.0.1:" + (args.Length > 0 ? args[0] : "5080") + "/";
		// The object is not kept, yet its endless listening task holds it and answers for the life
		// of the process.
		new leaderboardServer (url);
		scene.load (url);
		Console.WriteLine (scene.status ());
		
		string line;
		while ((line = Console.ReadLine ()) != null) {
			// Blank lines are skipped without printing a status.
			if (line.Trim () == "") {
				continue;
			}
			try {
				// The split makes at most three words, so the third keeps its spaces: "type name
				// Ann Lee" sets the name to "Ann Lee".
				run (line.Trim ().Split (' ', 3));
			} catch (Exception e) {
				// Reflection wraps an invoked method's exception in TargetInvocationException, so
				// the inner message is the one shown.
				Console.WriteLine ("error: " + (e.InnerException ?? e).Message);
			}
			Console.WriteLine (scene.status ());
		}
	}
	
	//--------------
	
	static void run (string[] words)
	{
		string rest = words.Length > 2 ? words[2] : "";
		switch (words[0]) {
		case "wait":
			// InvariantCulture makes "0.5" parse the same under any system locale.
			scene.wait (float.Parse (words[1], CultureInfo.InvariantCulture));
			break;
		case "touch":
			scene.touch (words[1]);
			break;
		case "enter":
			scene.enter (words[1]);
			break;
		case "type":
			// Any word other than "name" sets the email.
			if (words[1] == "name") {
				interstitialGuiController.nameInput = rest;
			} else {
				interstitialGuiController.emailInput = rest;
			}
			break;
		case "call":
			// words[1] is Class.member, for example coreController.manageMute, and only public
			// static methods are searched.
			MethodInfo method = script (words[1]).GetMethod (words[1].Split ('.')[1], BindingFlags.Public | BindingFlags.Static);
			ParameterInfo[] parameters = method.GetParameters ();
			string[] given = rest.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			object[] values = new object[parameters.Length];
			// ICallable parameters get a fresh callback and use no word; the others take words
			// left to right, so "call coreController.manageMute 0 true" passes 0 and true.
			for (int i = 0, next = 0; i < parameters.Length; i++) {
				if (parameters[i].ParameterType == typeof(Boo.Lang.ICallable)) {
					values[i] = new callback (words[1]);
				} else {
					values[i] = Convert.ChangeType (given[next++], parameters[i].ParameterType, CultureInfo.InvariantCulture);
				}
			}
			method.Invoke (null, values);
			break;
		case "set":
			FieldInfo field = script (words[1]).GetField (words[1].Split ('.')[1], BindingFlags.Public | BindingFlags.Static);
			// The whole rest is converted, so a string field can take spaces.
			field.SetValue (null, Convert.ChangeType (rest, field.FieldType, CultureInfo.InvariantCulture));
			break;
		case "send":
			// The third word is the method name, so send with only two words throws and prints an
			// error.
			scene.find (words[1]).SendMessage (words[2]);
			break;
		default:
			Console.WriteLine ("unknown command " + words[0]);
			break;
		}
	}
	
	// call and set reach the game's scripts alone, as the rest of the game would.
	static Type script (string target)
	{
		// The bare class name before the dot is looked up in the game's assembly.
		Type type = typeof(coreController).Assembly.GetType (target.Split ('.')[0]);
		// A class that is found but is not a MonoBehaviour, such as touchTracker, is refused like
		// an unknown one.
		if (type == null || !type.IsSubclassOf (typeof(MonoBehaviour))) {
			throw new ArgumentException ("no script " + target);
		}
		return type;
	}
	
	//--------------
	
}
