// Stand-in for the Google Play in-app billing plug-in (IABAndroid).
// No Google Play here: every purchase is refused unpaid, so nothing is owned or credited,
// and a restore finds nothing.
using System;

public static class IABAndroid
{
	// The license key the game passed to init.
	public static string publicKey;

	public static void init(string key)
	{
		publicKey = key;
		Console.WriteLine("Google Play billing: started with the game's license key");
	}

	public static void purchaseProduct(string sku)
	{
		Console.WriteLine("Google Play billing: purchase of \"" + sku + "\" refused, not paid (no Google Play here); nothing owned or credited");
	}

	public static void restoreTransactions()
	{
		Console.WriteLine("Google Play billing: restore found no purchases");
	}
}
