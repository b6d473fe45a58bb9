/*
 * Posts a score form to the high-score URL and reports through the callback. Awake copies the
 * inspector field into the static that submitHighScore reads. The post blocks until a reply
 * arrives. A WebException, such as an unreachable server or an error status like 403, gives false
 * with its message; a success gives true with the reply body.
 */
using UnityEngine;

using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;

[System.Serializable]
public class dataController : MonoBehaviour
{
	
	public string _highScoreUrl = "http://www.gamestudio.example/highscores";
	
	[System.NonSerialized]
	public static string highScoreUrl;
	
	//--------------
	
	public virtual void Awake ()
	{
		highScoreUrl = this._highScoreUrl;
	}
	
	//--------------
	
	public static void submitHighScore (int score, string name, string email, string secret, Action<bool, string> callback)
	{
		NameValueCollection fields = new NameValueCollection ();
		fields["score"] = score.ToString ();
		fields["name"] = name;
		fields["email"] = email;
		fields["secret"] = secret;
		
		string reply;
		try {
			using (WebClient client = new WebClient ()) {
				reply = Encoding.UTF8.GetString (client.UploadValues (highScoreUrl, "POST", fields));
			}
		} catch (WebException e) {
			callback (false, e.Message);
			return;
		}
		callback (true, reply);
	}
	
	//--------------
	
}
