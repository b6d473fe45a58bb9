// Stand-in for the game's high-score server: keeps each posted score whose secret matches
// scoreHash.getApiSecret, answers 200 "ok", and 403 to anything else.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Web;

public class leaderboardServer
{
	
	public List<NameValueCollection> scores = new List<NameValueCollection> ();
	
	HttpListener listener = new HttpListener ();
	
	// prefix: a loopback address such as http://127.0.0.1:8080/
	public leaderboardServer (string prefix)
	{
		this.listener.Prefixes.Add (prefix);
		this.listener.Start ();
		Task.Run (() => {
			while (true) {
				this.answer (this.listener.GetContext ());
			}
		});
	}
	
	void answer (HttpListenerContext context)
	{
		NameValueCollection form = HttpUtility.ParseQueryString (new StreamReader (context.Request.InputStream).ReadToEnd ());
		int score;
		bool kept = int.TryParse (form["score"], out score) && form["secret"] == scoreHash.getApiSecret (score);
		if (kept) {
			lock (this.scores) {
				this.scores.Add (form);
			}
		}
		
		byte[] reply = Encoding.UTF8.GetBytes (kept ? "ok" : "refused");
		context.Response.StatusCode = kept ? 200 : 403;
		context.Response.OutputStream.Write (reply, 0, reply.Length);
		context.Response.Close ();
	}
	
}
