using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Menu tests start from a fresh save (Global.Reset) and catch what the plug-in stand-ins print
/// (ads, billing, offer wall) in <see cref="printed"/>.
/// </summary>
public abstract class MenuTest : GameTest
{
	/// <summary>
	/// Kept so Dispose can restore the console that was active before the test.
	/// </summary>
	readonly TextWriter stdout = Console.Out;
	protected readonly StringWriter printed = new StringWriter();

	protected MenuTest()
	{
		Global.OnAwake();
		Global.Reset();
		// The Synchronized wrapper routes every write through one lock; tests read the underlying
		// printed writer directly.
		Console.SetOut(TextWriter.Synchronized(printed));
	}

	public override void Dispose()
	{
		// The console is restored before base.Dispose resets the host.
		Console.SetOut(stdout);
		base.Dispose();
	}

	protected static void Menu() { Host.LoadScene(0); Frames(5); }

	/// <summary>The screen shown: menuPosition's x (0 choose side, 20 level select, 300 upgrades …).</summary>
	protected static float X { get { return Host.Find("menuPosition").transform.position.x; } }

	/// <summary>
	/// If the object has no TextMesh, the as cast yields null and reading text throws.
	/// </summary>
	protected static string Label(string name) { return (Host.Find(name).GetComponent(typeof(TextMesh)) as TextMesh).text; }

	/// <summary>
	/// Two frames let the screen change triggered by the key run before the test reads X.
	/// </summary>
	protected static void Key(KeyCode k) { Host.PressKey(k); Frames(2); }

	/// <summary>
	/// Tap asserts each object exists and is on screen, so a tap sequence that reaches the wrong
	/// screen fails at that name.
	/// </summary>
	protected static void TapAll(string names) { foreach (string n in names.Split(',')) Tap(n); }
}

public class MenuTests : MenuTest
{
	[Fact]
	public void TapsChangeScreensAndEscapeGoesBackThenQuits()
	{
		Menu();
		Assert.NotNull(GameObject.Find("MenuStore(Clone)"));
		Assert.Equal(0, X);
		Tap("union");
		Assert.Equal(360, X);
		Tap("free_upgrades");
		Assert.Equal(300, X);
		Tap("shop");
		Assert.Equal(320, X);
		// Escape walks back one screen per press: shop 320, upgrades 300, free levels 360, choose
		// side 0; the next press requests quit.
		Key(KeyCode.Escape);
		Assert.Equal(300, X);
		Key(KeyCode.Escape);
		Assert.Equal(360, X);
		Key(KeyCode.Escape);
		Assert.Equal(0, X);
		Assert.False(Host.QuitRequested);
		Key(KeyCode.Escape);
		Assert.True(Host.QuitRequested);
	}

	[Theory]
	[InlineData(0, "union,free_scores", 40, 360)]
	[InlineData(1, "union,levelfive", 140, 20)]
	[InlineData(0, "union,free_upgrades,shop,buycoins", 340, 320)]
	[InlineData(0, "union,free_upgrades,shop,tapjoymenu", 380, 320)]
	public void EscapeLeavesEachScreenForItsParent(int extralevels, string taps, float screen, float back)
	{
		// extralevels decides where union leads: 0 to the free-level screen at 360, 1 to the level
		// select at 20, which the levelfive row needs.
		PlayerPrefs.SetInt("extralevels", extralevels);
		Menu();
		TapAll(taps);
		Assert.Equal(screen, X);
		Key(KeyCode.Escape);
		Assert.Equal(back, X);
	}

	[Theory]
	[InlineData(0, "free_levelone", 360)]
	[InlineData(1, "levelone", 20)]
	public void QuittingTheInGameShopReopensTheLevelSelect(int extralevels, string level, float x)
	{
		PlayerPrefs.SetInt("extralevels", extralevels);
		Menu();
		TapAll("union," + level + ",playmine");
		Assert.Equal(1, Host.LoadedLevel);
		// Escape opens the in-level shop; its exit returns to the menu, which reopens the level
		// screen the player came from.
		Key(KeyCode.Escape);
		Tap("exit");
		Frames(2);
		Assert.Equal(0, Host.LoadedLevel);
		Assert.Equal(x, X);
	}

	// Issue 11: a tap reaches only what the screen shows; the locked levels' buttons lie on other screens.
	[Fact]
	public void LockedLevelsCantBeTappedFromTheFreeLevelScreen()
	{
		Menu();
		Tap("union");
		Assert.Equal(360, X);
		// Host.Tap returns false for objects the current screen does not show, and nothing loads.
		Assert.False(Host.Tap(Host.Find("playfort")));
		Assert.False(Host.Tap(Host.Find("levelfour")));
		Frames(2);
		Assert.Equal(0, Host.LoadedLevel);
		Assert.Equal(360, X);
	}

	[Theory]
	[InlineData("union", "levelone", 60, "playmine", "mine", 1)]
	[InlineData("confederate", "levelfour", 80, "playbridge", "valley", 2)]
	[InlineData("union", "leveltwo", 100, "playcross", "china", 3)]
	[InlineData("confederate", "levelthree", 120, "playharbour", "harbour", 4)]
	[InlineData("union", "levelfive", 140, "playfort", "shark", 5)]
	public void ChosenSideAndPlayStartTheLevel(string side, string level, float preview, string play, string name, int index)
	{
		// With extralevels 1 both sides reach the level select at 20.
		PlayerPrefs.SetInt("extralevels", 1);
		// Setting health to 1 makes the restore at level start visible.
		Global.player_total_health_current = 1;
		Menu();
		Tap(side);
		Assert.Equal(side, PlayerPrefs.GetString("team"));
		Assert.Equal(20, X);
		Tap(level);
		Assert.Equal(preview, X);
		GameObject loading = Host.Find("LoadingScreen");
		// The loading screen stays hidden until play is tapped.
		Assert.False(loading.active);
		Tap(play);
		Assert.True(loading.active);
		Assert.Equal(index, Host.LoadedLevel);
		Assert.Equal(name, PlayerPrefs.GetString("level"));
		// the level's start (Global.StartGame) gives the cannon full health again
		Assert.Equal(Global.player_total_health_default, Global.player_total_health_current);
	}

	[Theory]
	[InlineData("levelone", "resetmine", "contmine", "mineWaveText")]
	[InlineData("levelfour", "resetbridge", "contvalley", "valleyWaveText")]
	[InlineData("leveltwo", "resetcross", "contchina", "crossWaveText")]
	[InlineData("levelthree", "resetharbour", "contharbour", "harbWaveText")]
	[InlineData("levelfive", "resetfort", "contshark", "sharkWaveText")]
	public void ResetClearsThatLevelsSavedWave(string level, string reset, string key, string label)
	{
		PlayerPrefs.SetInt("extralevels", 1);
		// Every level's saved wave is set to 7, so the reset can be shown to clear only its own.
		foreach (string k in new[] { "contmine", "contvalley", "contchina", "contharbour", "contshark" })
			PlayerPrefs.SetInt(k, 7);
		Menu();
		TapAll("union," + level);
		Assert.Equal("7", Label(label));
		Tap(reset);
		Assert.Equal(0, PlayerPrefs.GetInt(key));
		Assert.Equal("0", Label(label));
		// Four levels keep 7 and one drops to 0: 4 × 7 = 28.
		Assert.Equal(28, PlayerPrefs.GetInt("contmine") + PlayerPrefs.GetInt("contvalley") + PlayerPrefs.GetInt("contchina") + PlayerPrefs.GetInt("contharbour") + PlayerPrefs.GetInt("contshark"));
	}

	[Fact]
	public void SkirmishTogglesOnlyOnceUnlocked()
	{
		PlayerPrefs.SetInt("toot", 432);
		PlayerPrefs.SetInt("gamemode", 1);
		Menu();
		// Starting the menu clears a saved skirmish mode back to 0.
		Assert.Equal(0, PlayerPrefs.GetInt("gamemode"));
		Tap("union");
		Tap("free_skirmish");
		// Without skirmunlock the tap leaves the toggle off.
		Assert.Equal("off", Label("free_skirmish"));
		Assert.Equal(0, PlayerPrefs.GetInt("gamemode"));
		// The unlock is read at tap time, so setting it mid-screen is enough; the free_skirmish
		// and skirmish labels both follow the mode.
		PlayerPrefs.SetInt("skirmunlock", 1);
		Tap("free_skirmish");
		Assert.Equal("on", Label("free_skirmish"));
		Assert.Equal("on", Label("skirmish"));
		Assert.Equal(1, PlayerPrefs.GetInt("gamemode"));
		Tap("free_skirmish");
		Assert.Equal("off", Label("skirmish"));
		Assert.Equal(0, PlayerPrefs.GetInt("gamemode"));
	}

	[Fact]
	public void ScoreboardShowsTheSavedBestScores()
	{
		// Scores come from "<level>currentscore" keys: crossScore shows china's score, and
		// harbour's unset key shows 0.
		PlayerPrefs.SetInt("minecurrentscore", 1234);
		PlayerPrefs.SetInt("chinacurrentscore", 56);
		Menu();
		TapAll("union,free_scores");
		Assert.Equal(40, X);
		Assert.Equal("1234", Label("mineScore"));
		Assert.Equal("56", Label("crossScore"));
		Assert.Equal("0", Label("harbScore"));
		Tap("scoreboardback");
		Assert.Equal(360, X);
	}

	[Theory]
	[InlineData("defred", "deflevel", "def", 0.8f)]
	[InlineData("candam", "canlevel", "can", 200f)]
	[InlineData("rof", "roflevel", "rof", 0.6f)]
	[InlineData("expradius", "radlevel", "rad", 18f)]
	public void CoinsBuyEachUpgradeLevelUpToMax(string button, string key, string label, float top)
	{
		// 2700 coins pay 200 + 400 + 750 + 1250 = 2600 for four levels, leaving 100; the fifth tap
		// at MAX buys nothing.
		PlayerPrefs.SetInt("cannonCoins", 2700);
		Menu();
		// The upgrade nag is shown at start; upgradenow removes it and opens the upgrade screen at
		// 300.
		Assert.Contains("Upgrade your cannon now?", Host.Texts());
		Tap("upgradenow");
		Assert.Equal(300, X);
		Assert.DoesNotContain("Upgrade your cannon now?", Host.Texts());
		Assert.Equal("Cost: 200", Label(label + "CostText"));
		string[] costs = { "Cost: 400", "Cost: 750", "Cost: 1250", "MAX", "MAX" };
		string[] coins = { "2500", "2100", "1350", "100", "100" };
		for (int i = 0; i < 5; i++)
		{
			Tap(button);
			// Math.Min caps the expected level at 4, matching the fifth tap that buys nothing.
			Assert.Equal(Math.Min(i + 1, 4).ToString(), Label(label + "LevelText"));
			Assert.Equal(costs[i], Label(label + "CostText"));
			Assert.Equal(coins[i], Label("coinText"));
		}
		Assert.Equal(4, PlayerPrefs.GetInt(key));
		Assert.Equal(100, PlayerPrefs.GetInt("cannonCoins"));
		// Selects the Global field that this upgrade raises, such as defence (which ends at 0.8)
		// or explosion damage (which ends at 200).
		float current = key == "deflevel" ? Global.player_defence_current : key == "canlevel" ? Global.player_explosion_damage_current
			: key == "roflevel" ? Global.player_ROF_current : Global.player_explosion_radius_current;
		Assert.Equal(top, current);
		// The whole list is compared, so each achievement must be reported exactly once:
		// buy_upgrade on the first purchase and max_upgrade at level 4.
		Assert.Equal(new[] { ("buy_upgrade", 100f), ("max_upgrade", 100f) }, GameCenterBinding.reportedAchievements);
	}

	[Theory]
	[InlineData("health", "healthpacks", 2, "healthQtyText", "Qty: 2", 950)]
	[InlineData("ammo", "ammoamount", 6000, "ammoQtyText", "Qty: 6000", 850)]
	[InlineData("mortar", "mortaramount", 2, "mortQtyText", "Qty: 2", 900)]
	[InlineData("zoom", "iszoom", 1, "zoomText", "unlocked", 750)]
	public void CoinsBuyConsumablesAndTheTelescopeOnce(string button, string key, int saved, string label, string text, int coins)
	{
		PlayerPrefs.SetInt("cannonCoins", 1000);
		PlayerPrefs.SetInt("ShowNag", 2);
		Menu();
		// Each button is tapped twice from 1000 coins. Two health packs leave 950 (25 each), two
		// ammo buys take 5000 to 6000 for 150, and two mortars cost 50 each. The telescope is
		// bought once for 250, and its second tap costs nothing.
		TapAll("union,free_upgrades," + button + "," + button);
		Assert.Equal(saved, PlayerPrefs.GetInt(key));
		Assert.Equal(text, Label(label));
		Assert.Equal(coins, PlayerPrefs.GetInt("cannonCoins"));
		Assert.Equal(coins.ToString(), Label("coinText"));
	}

	[Fact]
	public void TooFewCoinsBuyNothingButShowTheTip()
	{
		PlayerPrefs.SetInt("cannonCoins", 20);
		Menu();
		TapAll("union,free_upgrades");
		Transform tip = Host.Find("Tip").transform;
		// The tip rests at y 6, sits at 4 while shown, and must return to 6 within 300 frames.
		Assert.Equal(6, tip.position.y);
		Tap("health");
		Assert.Equal(4, tip.position.y);
		Assert.Equal("Gives you health packs to use", Label("tipTopLineText"));
		Tap("defred");
		Assert.Equal("each level adds 25 percent damage", Label("tipTopLineText"));
		Assert.Equal(0, PlayerPrefs.GetInt("healthpacks"));
		Assert.Equal(0, PlayerPrefs.GetInt("deflevel"));
		Assert.Equal("20", Label("coinText"));
		Frames(300);
		Assert.Equal(6, tip.position.y);
	}

	[Theory]
	[InlineData(0, 5000)]
	[InlineData(50, 200)]
	[InlineData(700, 700)]
	public void FirstStartLoadsTheSave(int savedAmmo, int ammo)
	{
		PlayerPrefs.SetInt("cannonCoins", 321);
		PlayerPrefs.SetInt("deflevel", 2);
		PlayerPrefs.SetInt("iszoom", 1);
		PlayerPrefs.SetInt("ammoamount", savedAmmo);
		PlayerPrefs.SetInt("ShowNag", 2);
		// a new start of the app: Global loads once per process
		typeof(Global).GetField("isAwake", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Menu();
		TapAll("union,free_upgrades");
		Assert.Equal("321", Label("coinText"));
		Assert.Equal("2", Label("defLevelText"));
		Assert.Equal("Cost: 750", Label("defCostText"));
		Assert.Equal("unlocked", Label("zoomText"));
		// A saved ammo of 0 shows 5000, 50 shows 200, and 700 stays 700.
		Assert.Equal("Qty: " + ammo, Label("ammoQtyText"));
		// Defence level 2 from the save yields 0.9.
		Assert.Equal(0.9f, Global.player_defence_current);
	}

	[Fact]
	public void ResetWipesTheSaveToAFreshCannon()
	{
		PlayerPrefs.SetInt("cannonCoins", 500);
		PlayerPrefs.SetInt("ShowNag", 2);
		Menu();
		// With 500 coins one fire-rate level and one mortar are bought; fire-rate level 1 gives
		// 0.9.
		TapAll("union,free_upgrades,rof,mortar");
		Assert.Equal(0.9f, Global.player_ROF_current);
		// Reset zeroes the saved coins, levels and mortars, and the menu shows them again from
		// scratch.
		Global.Reset();
		Assert.Equal(1f, Global.player_ROF_current);
		Menu();
		TapAll("union,free_upgrades");
		Assert.Equal("0", Label("coinText"));
		Assert.Equal("0", Label("rofLevelText"));
		Assert.Equal("Cost: 200", Label("rofCostText"));
		Assert.Equal("Qty: 0", Label("mortQtyText"));
		Assert.Equal("Qty: 5000", Label("ammoQtyText"));
		Assert.Equal(0, PlayerPrefs.GetInt("roflevel"));
	}

	[Fact]
	public void BadSettingsChangeNothing()
	{
		int cost = Global.defence_level_cost_one;
		// The settings JSON is cut short; Record.Exception absorbs whatever SetVars throws, so
		// only the unchanged cost is checked.
		Record.Exception(() => Global.SetVars("{\"settings\": {\"defence_level_cost_one\": 321"));
		Assert.Equal(cost, Global.defence_level_cost_one);
	}
}
