// Stand-in for the ChartBoost ad plug-in (ChartBoostAndroid).
// No ad network here: each call prints what the real service would do or show.
using System;

public static class ChartBoostAndroid
{
	public static void init(string appId, string appSignature)
	{
		Console.WriteLine("ChartBoost: started for app \"" + appId + "\" (no ad network here)");
	}

	public static void cacheInterstitial(string location)
	{
		Console.WriteLine("ChartBoost: would load an interstitial ad" + (location == null ? "" : " for \"" + location + "\""));
	}

	public static void showInterstitial(string location)
	{
		Console.WriteLine("ChartBoost: an interstitial ad would show here" + (location == null ? "" : " for \"" + location + "\""));
	}

	public static void cacheMoreApps()
	{
		Console.WriteLine("ChartBoost: would load the more-apps page");
	}

	public static void showMoreApps()
	{
		Console.WriteLine("ChartBoost: the more-apps page would show here");
	}
}
