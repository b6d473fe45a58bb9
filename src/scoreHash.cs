using System;
using System.Security.Cryptography;
using System.Text;

public class scoreHash
{
	
	static string salt = "pipes-high-score";
	
	// The server recomputes this from the submitted score, so a score can't be posted without it.
	public static string getApiSecret (int score)
	{
		return Convert.ToHexStringLower (MD5.HashData (Encoding.UTF8.GetBytes (score + salt)));
	}
	
}
