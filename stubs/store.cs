// Stand-in for the app store's billing: it takes no payment and answers unpaid. Only a test's own
// code may set paid.
using System;

public class store
{
	
	public static bool paid;
	
	public static void purchase (string productId, Action<bool> onResult)
	{
		UnityEngine.Debug.Log ("store " + productId + (paid ? " paid" : " unpaid"));
		onResult (paid);
	}
	
}
