/*
 * Asks the store for premium and runs onPurchased only once it is paid.
 */
using System;

public class IAPController
{
	
	public static void purchasePremium (Action onPurchased)
	{
		store.purchase ("premium", delegate(bool paid) {
			if (paid) {
				onPurchased ();
			}
		});
	}
	
}
