// Stand-in for the Tapjoy plug-in (offer wall, virtual currency "tap points", virtual goods, display ads):
// TapjoyAndroid and TapjoyPlugin (the calls) and TapjoyAndroidManager (the reply events).
// No Tapjoy service here: one points account in memory, starting at 0, lies behind both class names.
// Like the real plug-in, replies do not come back inside the call: they wait in a queue until the host
// calls TapjoyAndroidManager.DeliverReplies() (once a frame, as the engine delivers plug-in messages).
// Screens the real service would open (offer wall, goods shop, banner) are one printed line each.
using System;
using System.Collections;
using System.Collections.Generic;

public static class TapjoyAndroidManager
{
#pragma warning disable 0067 // the replies no call here raises stay declared for TapjoyCallback's handlers
	public static event Action<Hashtable> featuredAppDidLoadEvent;
	public static event Action featuredAppFailedToLoadEvent;
	public static event Action<int> getUpdatePointsEvent;
	public static event Action<string> getUpdatePointsFailedEvent;
	public static event Action<string> getSpendPointsResponseEvent;
	public static event Action<string> getSpendPointsResponseFailedEvent;
	public static event Action<string> getAwardPointsResponseEvent;
	public static event Action<string> getAwardPointsResponseFailedEvent;
	public static event Action<string> earnedTapPointsEvent;
	public static event Action<ArrayList> purchasedItemsDidLoadEvent;
	public static event Action<string> virtualGoodsDownloadedEvent;
	public static event Action getDisplayAdResponseEvent;
	public static event Action<string> getDisplayAdResponseFailedEvent;
	public static event Action videoReadyEvent;
	public static event Action<string> videoErrorEvent;
	public static event Action videoCompleteEvent;
#pragma warning restore 0067

	static readonly Queue<Action> replies = new Queue<Action>();

	// Runs the replies queued before this call; replies that their handlers cause wait for the next call.
	public static void DeliverReplies()
	{
		int n = replies.Count;
		for (int i = 0; i < n; i++)
			replies.Dequeue()();
	}

	internal static void ClearReplies()
	{
		replies.Clear();
	}

	internal static void UpdatePoints(int balance)
	{
		replies.Enqueue(() => { if (getUpdatePointsEvent != null) getUpdatePointsEvent(balance); });
	}

	internal static void SpendPointsResponse(string message)
	{
		replies.Enqueue(() => { if (getSpendPointsResponseEvent != null) getSpendPointsResponseEvent(message); });
	}

	internal static void SpendPointsResponseFailed(string message)
	{
		replies.Enqueue(() => { if (getSpendPointsResponseFailedEvent != null) getSpendPointsResponseFailedEvent(message); });
	}

	internal static void AwardPointsResponse(string message)
	{
		replies.Enqueue(() => { if (getAwardPointsResponseEvent != null) getAwardPointsResponseEvent(message); });
	}

	internal static void PurchasedItemsDidLoad(ArrayList items)
	{
		replies.Enqueue(() => { if (purchasedItemsDidLoadEvent != null) purchasedItemsDidLoadEvent(items); });
	}
}

public static class TapjoyAndroid
{
	// For tests only: names of the virtual goods the account owns ("Remove Ads", "Triple Rewards",
	// "Unlock Extra Levels", "Mega Pack"), handed to purchasedItemsDidLoadEvent as strings. Empty unless a test adds some.
	public static List<string> ownedItems = new List<string>();

	static int points;

	// For tests: the account's balance.
	public static int Balance
	{
		get { return points; }
	}

	// For tests: balance back to 0, no owned goods, no replies waiting.
	public static void Reset()
	{
		points = 0;
		ownedItems.Clear();
		TapjoyAndroidManager.ClearReplies();
	}

	public static void init(string appId, string secretKey, bool enableLogging)
	{
		Console.WriteLine("Tapjoy: connected as app \"" + appId + "\" (no Tapjoy service here; points kept in memory)");
	}

	public static void getTapPoints()
	{
		TapjoyAndroidManager.UpdatePoints(points);
	}

	public static void awardTapPoints(int amount)
	{
		points += amount;
		TapjoyAndroidManager.AwardPointsResponse(points.ToString());
	}

	public static void spendTapPoints(int amount)
	{
		if (points >= amount)
		{
			points -= amount;
			TapjoyAndroidManager.SpendPointsResponse(points.ToString());
		}
		else
		{
			TapjoyAndroidManager.SpendPointsResponseFailed("balance " + points + " is less than " + amount);
		}
	}

	public static void getPurchasedItems()
	{
		TapjoyAndroidManager.PurchasedItemsDidLoad(new ArrayList(ownedItems));
	}

	public static void showOffers()
	{
		Console.WriteLine("Tapjoy: the offer wall would open here (balance " + points + " points)");
	}

	public static void showVirtualGoods()
	{
		Console.WriteLine("Tapjoy: the virtual goods shop would open here (balance " + points + " points)");
	}

	public static void checkForVirtualGoods()
	{
		Console.WriteLine("Tapjoy: would check for virtual goods to download");
	}

	public static void showDisplayAd(int x, int y)
	{
		Console.WriteLine("Tapjoy: a display ad banner would show at " + x + "," + y);
	}
}

// The newer Tapjoy plug-in's class name for the same account.
public static class TapjoyPlugin
{
	public static void GetTapPoints()
	{
		TapjoyAndroid.getTapPoints();
	}

	public static void ShowOffers()
	{
		TapjoyAndroid.showOffers();
	}
}
