/*
 * Drives the in-level HUD and the pause shop through LevelTest. Each test seeds PlayerPrefs,
 * starts a level with Play, then taps, clicks or presses keys and checks what Host drew, which
 * objects are on screen, or TextMesh labels and saved prefs. Shop checks compare against Global's
 * cost fields, so they follow whatever values Global holds after LevelTest's reset. Screen width
 * is put back in a finally block, and time scale is checked around the shop.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class HudTests : LevelTest
{
	[Fact]
	public void HudShowsGoldScoreAmmoHealth_AndTheWaveMessageComesAndGoes()
	{
		PlayerPrefs.SetInt("cannonCoins", 40);
		Play(1, "mine");
		// Gold reads 40 from the cannonCoins pref set before Play, and Ammo reads 5000 after
		// LevelTest's Global.Reset.
		Assert.True(Drawn("Gold") && Drawn("40") && Drawn("Score") && Drawn("0") && Drawn("Ammo") && Drawn("5000") && Drawn("Health"));
		// Single throws unless exactly one "Line" element is drawn, so this also checks that no
		// second one appears.
		Assert.Equal(500, Host.Drawn.Single(d => d.Text == "Line").rect.width);
		// At LevelTest's 0.1 step, 40 frames give the message four seconds to appear and then four
		// more to leave.
		Assert.True(Until(() => Drawn("Wave 1 incoming!\n Defeat 3 groups"), 40));
		Assert.True(Until(() => !Drawn("Wave 1 incoming!\n Defeat 3 groups"), 40));
		// One shot spends one ball, so 5000 becomes 4999.
		Tap("RightFire");
		Assert.True(Drawn("4999"));
	}

	// The small-screen layout shows the ammo count too, and "inf" only in skirmish.
	[Fact]
	public void SmallScreenHudShowsTheAmmoCount()
	{
		// The narrow width selects the small-screen layout; the finally block restores 960 so
		// later tests see the normal layout.
		Host.ScreenWidth = 320;
		try
		{
			Play(1, "mine");
			Assert.True(Drawn("Ammo") && Drawn("5000"));
			// Drawn matches whole texts, so this only checks that no element reads exactly "inf".
			Assert.False(Drawn("inf"));
		}
		finally { Host.ScreenWidth = 960; }
	}

	// Issue 11: the HUD reads the game mode that SpawnPoint.Start sets, so skirmish shows no ammo count.
	[Fact]
	public void SkirmishHudShowsInfiniteAmmo()
	{
		// Saved before the level starts, so the level runs in skirmish mode.
		PlayerPrefs.SetInt("gamemode", 1);
		Play(1, "mine");
		Tap("RightFire");
		Assert.True(Drawn("Ammo") && Drawn("infinite"));
		// Neither the starting count nor the count after one shot is drawn.
		Assert.False(Drawn("4999") || Drawn("5000"));
	}

	[Fact]
	public void MenuButtonAndEscapeOpenTheShop_BackResumes()
	{
		Play(1, "mine");
		Click("menuButtonMobile");
		Assert.False(Drawn("Gold"));
		Assert.True(Drawn("settings"));
		Assert.True(Shown("ShopCamera"));
		// The shop stops game time; back must restore it to exactly 1.
		Assert.True(Time.timeScale < 0.001f);
		Tap("back");
		Assert.True(Drawn("Gold"));
		Assert.False(Shown("ShopCamera"));
		Assert.Equal(1, Time.timeScale);
		// Escape opens the same shop as the menu button does.
		Host.PressKey(KeyCode.Escape);
		Frames(1);
		Assert.True(Drawn("settings") && !Drawn("Gold"));
	}

	[Fact]
	public void SettingsMuteTheSoundAndInvertTheStick()
	{
		Play(1, "mine");
		Host.PressKey(KeyCode.Escape);
		Frames(1);
		Click("settings");
		Frames(1);
		// Each toggle relabels its button, so the next checks look for the new texts.
		Click("Mute Sound");
		Click("Stick Invert: Off");
		Frames(1);
		Assert.Equal(0, AudioListener.volume);
		Assert.True(Drawn("Unmute Sound") && Drawn("Stick Invert: On"));
		// Moving from settings to the shop removes the settings buttons.
		Click("shop");
		Frames(1);
		Assert.False(Drawn("Unmute Sound"));

		Tap("back");
		(Host.Find("LeftJoystick").GetComponent(typeof(Joystick)) as Joystick).position = new Vector2(0, 1);
		Frames(3);
		// inverted: pushing the stick up tips the view down
		Assert.InRange(Host.Find("Camera").transform.rotation.eulerAngles.x, 1f, 80f);
	}

	[Fact]
	public void ShopTapsBuyAnUpgradeAndAHealthPack()
	{
		// 1000 coins cover both the first radius level and a health pack.
		PlayerPrefs.SetInt("cannonCoins", 1000);
		Play(1, "mine");
		Host.PressKey(KeyCode.Escape);
		Frames(1);
		Tap("expradius");
		// After the first level the cost label already shows the level-two price.
		Assert.Equal("1", Text("radLevelText"));
		Assert.Equal("Cost: " + Global.exprad_level_cost_two, Text("radCostText"));
		Assert.Equal(1, PlayerPrefs.GetInt("radlevel"));
		Assert.Equal(Global.player_explosion_radius_inc_one, Global.player_explosion_radius_current);
		Tap("health");
		Assert.Equal("Qty: 1", Text("healthQtyText"));
		Assert.Equal("Gives you health packs to use", Text("tipTopLineText"));
		// Expected balance is 1000 minus both prices; with the 200 and 25 the menu tests see, that
		// is 775.
		int left = 1000 - Global.exprad_level_cost_one - Global.healthpack_cost;
		Assert.Equal(left.ToString(), Text("coinText"));
		Assert.Equal(left, PlayerPrefs.GetInt("cannonCoins"));
		Assert.Equal(1, PlayerPrefs.GetInt("healthpacks"));
	}

	[Fact]
	public void ShopWithTooFewCoinsShowsTheTipAndTheCoinScreen()
	{
		// 10 coins buy nothing, so the tap only shows the tip and the coin screen.
		PlayerPrefs.SetInt("cannonCoins", 10);
		Play(1, "mine");
		Host.PressKey(KeyCode.Escape);
		Frames(1);
		Tap("defred");
		Assert.Equal(0, PlayerPrefs.GetInt("deflevel"));
		Assert.Equal("10", Text("coinText"));
		Assert.Equal("each level adds 25 percent damage", Text("tipTopLineText"));
		Assert.Equal(1004, Host.Find("Tip").transform.position.y);
		// 340 is the coin screen; coinback returns to the upgrade screen at 300.
		Assert.Equal(340, Scenes.MenuPosition.transform.position.x);
		Tap("coinback");
		Assert.Equal(300, Scenes.MenuPosition.transform.position.x);
	}

	[Theory]
	[InlineData(4, "harbour", "Replay", 4)]
	[InlineData(1, "mine", "Quit", 0)]
	public void LoseScreenReplaysTheLevelOrQuitsToTheMenu_SavingTheRun(int scene, string level, string button, int loaded)
	{
		Play(scene, level);
		// With one ball left, the single shot empties the ammo and brings up the lose screen with
		// Replay and Quit.
		Global.player_ammo_amount = 1;
		Tap("RightFire");
		Click(button);
		Frames(1);
		// Replay reloads the same scene (4); Quit loads scene 0, the menu.
		Assert.Equal(loaded, Host.LoadedLevel);
		Assert.Equal(0, PlayerPrefs.GetInt("ammoamount"));
		// The run is saved on leaving: ammo as 0 and soldier health under a key ending in the
		// level name, such as "soldier_current_healthharbour".
		Assert.Equal(Global.soldier_current_health, PlayerPrefs.GetFloat("soldier_current_health" + level));
		Assert.True(PlayerPrefs.GetFloat("soldier_current_health" + level) > 0);
	}
}
