using Example;
using UnityEngine;
using Xunit;

public class StoreTests : MenuTest
{
	/// <summary>From the choose-side screen to the in-app purchase screen (320).</summary>
	static void ToShop() { TapAll("union,free_upgrades,shop"); }

	/// <summary>
	/// Ends on the offer screen at 380.
	/// </summary>
	static void ToTapjoy() { TapAll("union,free_upgrades,shop,tapjoymenu"); }

	static int Coins { get { return PlayerPrefs.GetInt("cannonCoins"); } }

	[Theory]
	[InlineData(false, "Google Play billing")]
	[InlineData(true, "Amazon billing")]
	public void StoreTapsLeaveTheItemsUnbought(bool amazon, string billing)
	{
		// Registering with true picks the Amazon store instead of the Play store that GameTest's
		// constructor registered.
		Scenes.Register(amazon);
		Menu();
		Assert.Equal(amazon, GameObject.Find("AmazonStore(Clone)") != null);
		Assert.Equal(!amazon, GameObject.Find("PlayStore(Clone)") != null);
		ToShop();
		Assert.Equal(320, X);
		// buycoins opens the coin screen and coinback returns to 320, so restore is tapped from
		// the shop.
		TapAll("removeads,ultrapack,buycoins,2000coins,coinback,restore");
		string log = printed.ToString();
		Assert.Contains(billing + ": purchase of \"cd_adremove\" refused", log);
		Assert.Contains(billing + ": purchase of \"cd_megapack\" refused", log);
		Assert.Contains(billing + ": purchase of \"cd_coins_2000u\" refused", log);
		// Only Play billing prints a restore result.
		Assert.Equal(!amazon, log.Contains("restore found no purchases"));
		Assert.Equal(320, X);
		Assert.Equal("Remove Ads", Label("removeads"));
		Assert.Equal("mega pack", Label("ultrapack"));
		Assert.Equal(0, PlayerPrefs.GetInt("removeads"));
		Assert.Equal(0, Coins);
	}

	[Fact]
	public void AwardedPointsBuyFiftyCoins()
	{
		// Awarding 60 points before Menu lets the screen show them at once; spending 50 leaves 10
		// and pays 50 coins.
		TapjoyAndroid.awardTapPoints(60);
		Menu();
		ToTapjoy();
		Assert.Equal(380, X);
		Assert.Equal("60", Label("tapgoldText"));
		Tap("spend50");
		Frames(2);
		Assert.Equal(50, Coins);
		Assert.Equal(50, Global.player_cannon_coins);
		// Both pending-spend prefs are cleared once the spend completes.
		Assert.Equal(0, PlayerPrefs.GetInt("isBuyingTapCoins"));
		Assert.Equal(0, PlayerPrefs.GetInt("tapBuyAmount"));
		Assert.Equal(10, TapjoyAndroid.Balance);
		Assert.Equal("10", Label("tapgoldText"));
		Assert.Equal("10", Label("tapgoldText2"));
	}

	[Fact]
	public void ASecondSpendWhileOneIsPendingIsIgnored()
	{
		TapjoyAndroid.awardTapPoints(300);
		Menu();
		ToTapjoy();
		// Both taps land before any frame runs; only the first spend goes through: 300 − 50 = 250.
		Host.Tap(Host.Find("spend50"));
		Host.Tap(Host.Find("spend200"));
		Frames(4);
		Assert.Equal(50, Coins);
		Assert.Equal(250, TapjoyAndroid.Balance);
	}

	[Fact]
	public void SpendWithoutPointsFailsOpensOffersAndFreesTheButtons()
	{
		Menu();
		ToTapjoy();
		// A spend with zero balance fails, opens the offer wall and clears the pending flag, so
		// spend20 works after points arrive.
		Tap("spend50");
		Frames(1);
		Assert.Equal(0, Coins);
		Assert.Equal(0, PlayerPrefs.GetInt("isBuyingTapCoins"));
		Assert.Contains("offer wall would open", printed.ToString());
		TapjoyAndroid.awardTapPoints(20);
		Tap("spend20");
		Frames(2);
		Assert.Equal(20, Coins);
	}

	[Fact]
	public void RefreshShowsPointsEarnedOnTheOfferWall()
	{
		Menu();
		ToTapjoy();
		Tap("earn");
		Assert.Contains("offer wall would open", printed.ToString());
		// Points earned after the wall stay hidden until refresh asks for the balance again.
		TapjoyAndroid.awardTapPoints(35);
		Frames(2);
		Assert.Equal("0", Label("tapgoldText"));
		Tap("refresh");
		Frames(1);
		Assert.Equal("35", Label("tapgoldText"));
	}

	[Fact]
	public void OwnedMegaPackGivesCoinsOnceAndUnlocksEverything()
	{
		// An owned Mega Pack at menu start grants 5000 coins and four flags once; a refresh
		// afterwards does not pay again, and removeads starts no purchase.
		TapjoyAndroid.ownedItems.Add("Mega Pack");
		Menu();
		Assert.Equal(5000, Coins);
		foreach (string flag in new[] { "megapack", "extralevels", "triplegains", "removeads" })
			Assert.Equal(1, PlayerPrefs.GetInt(flag));
		TapAll("union,upgrades,shop");
		Assert.Equal(320, X);
		foreach (string item in new[] { "removeads", "triplerewards", "unlocklevels", "ultrapack" })
			Assert.Equal("Purchased", Label(item));
		TapAll("tapjoymenu,refresh");
		Frames(3);
		Assert.Equal(5000, Coins);
		TapAll("tapback,removeads");
		Assert.DoesNotContain("cd_adremove", printed.ToString());
	}

	[Theory]
	[InlineData(0, true)]
	[InlineData(1, false)]
	public void InterstitialShowsUnlessAdsAreRemoved(int removeads, bool shown)
	{
		// The pref decides whether the interstitial shows at menu start; moreapps prints its page
		// either way.
		PlayerPrefs.SetInt("removeads", removeads);
		Menu();
		Assert.Equal(shown, printed.ToString().Contains("an interstitial ad would show here"));
		Tap("moreapps");
		Assert.Contains("the more-apps page would show here", printed.ToString());
	}
}
