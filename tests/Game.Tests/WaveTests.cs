/*
 * Plays whole levels. LevelTest snapshots every public static field of Global after OnAwake before
 * resetting it, so tests may change Global freely and Dispose writes the snapshot back. Play
 * passes through the menu scene first, and Until steps frames, optionally firing, until a drawn
 * text or object appears. WaveTests use MaxUpgrades so shots kill quickly and lower
 * Scenes.WaveCount to shorten runs, then check coins, saved progress, achievements and end
 * screens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

/// <summary>
/// Levels started as the menu starts them, at 10 frames a second so a wave is a few hundred
/// frames. Global's values, the frame step, the wave count and the volume are put back afterwards.
/// </summary>
public abstract class LevelTest : GameTest
{
	/// <summary>
	/// Each public static field of Global mapped to its value before Reset.
	/// </summary>
	readonly Dictionary<FieldInfo, object> global = new Dictionary<FieldInfo, object>();

	protected LevelTest()
	{
		Global.OnAwake();
		// Only public static fields are captured; non-public ones such as isAwake are left as they
		// are.
		foreach (FieldInfo f in typeof(Global).GetFields(BindingFlags.Public | BindingFlags.Static))
			global[f] = f.GetValue(null);
		Global.Reset();
		Host.Step = 0.1f;
	}

	public override void Dispose()
	{
		foreach (var g in global) g.Key.SetValue(null, g.Value);
		Host.Step = 1f / 30f;
		Scenes.WaveCount = 20;
		AudioListener.volume = 1;
		base.Dispose();
	}

	/// <summary>The menu (its MenuStore is kept), then the level with "team" and "level" saved.</summary>
	protected static void Play(int scene, string level, string team = "union")
	{
		// The menu scene and one frame run first, so its MenuStore exists when the level loads.
		Host.LoadScene(0);
		Frames(1);
		// A null team leaves the pref unset, so the level's default team can be tested.
		if (team != null)
			PlayerPrefs.SetString("team", team);
		PlayerPrefs.SetString("level", level);
		Host.LoadScene(scene);
		Frames(1);
	}

	/// <summary>Every upgrade bought: each shot blasts 18 around with 200 damage.</summary>
	protected static void MaxUpgrades()
	{
		Global.player_explosion_radius_current = Global.player_explosion_radius_inc_four;
		Global.player_explosion_damage_current = Global.player_explosion_damage_inc_four;
	}

	/// <summary>Runs frames until cond holds (false after max), tapping fire once a second if asked.</summary>
	protected static bool Until(Func<bool> cond, int max, bool fire = false)
	{
		for (int i = 0; i < max; i++)
		{
			GameObject button = GameObject.Find("RightFire");
			// At 0.1 seconds a frame, i % 10 fires once a second starting at i = 0; no tap happens
			// while RightFire is gone, such as during the upgrade pause.
			if (fire && i % 10 == 0 && button != null)
				Host.Tap(button);
			Frames(1);
			// The condition is checked after each frame, so max is the number of frames allowed.
			if (cond())
				return true;
		}
		return false;
	}

	protected static bool Shown(string name) { return GameObject.Find(name) != null; }

	protected static string Text(string name) { return Host.Find(name).GetComponent<TextMesh>().text; }
}

public class WaveTests : LevelTest
{
	[Fact]
	public void WaveCompletes_PaysAndPausesForUpgrades_ThenNextWaveComes()
	{
		MaxUpgrades();
		// Starting damage 40 with a 0.05 increase gives 40 × 1.05 = 42 after one wave.
		Global.mine_cannon_starting_damage = 40;
		Global.mine_cannon_damage_increase = 0.05f;
		Play(1, "mine");
		Assert.True(Until(() => Drawn("Wave 1 incoming!\n Defeat 3 groups"), 40));
		Assert.True(Until(() => Drawn("Wave 1\ncomplete"), 500, true));
		int coins = Global.player_cannon_coins;

		Assert.True(Until(() => Drawn("settings"), 40));
		Assert.False(Drawn("Gold"));
		Assert.True(Shown("nextwave"));
		// A completed wave pays 25 coins into both Global and the saved pref.
		Assert.Equal(coins + 25, Global.player_cannon_coins);
		Assert.Equal(coins + 25, PlayerPrefs.GetInt("cannonCoins"));
		Assert.Equal(1, PlayerPrefs.GetInt("minewavecount"));
		Assert.Contains(GameCenterBinding.reportedAchievements, a => a.achievementId == "first_wave");
		// enemy cannons hit 5% harder each wave, grown from their own damage
		Assert.Equal(42f, Global.cannon_current_damage, 3);

		Tap("nextwave");
		Assert.True(Drawn("Wave 2 incoming!\n Defeat 3 groups"));
		Assert.True(Drawn("Gold"));
	}

	[Fact]
	public void NextWaveStillComesAfterDefenceWasTappedWithTooFewCoins()
	{
		MaxUpgrades();
		Play(1, "mine");
		// The upgrade pause shows settings, so waiting for it waits for the end of the first wave.
		Assert.True(Until(() => Drawn("settings"), 500, true));
		// With zero coins defred fails and opens the coin screen; coinback returns before
		// nextwave.
		Global.player_cannon_coins = 0;
		Tap("defred");
		Tap("coinback");
		Tap("nextwave");
		Assert.True(Drawn("Wave 2 incoming!\n Defeat 3 groups"));
	}

	[Fact]
	public void QuitFromUpgradeScreen_SavesTheRun_NextVisitContinuesIt()
	{
		MaxUpgrades();
		Global.cross_cannon_starting_damage = 40;
		Global.cross_cannon_damage_increase = 0.05f;
		Play(3, "china");
		Assert.True(Until(() => Drawn("settings"), 500, true));
		Tap("exit");
		Assert.Equal(0, Host.LoadedLevel);
		// Quitting saves the reached wave as 1 and the grown enemy damage under a key ending in
		// the level name.
		Assert.Equal(1, PlayerPrefs.GetInt("contchina"));
		Assert.Equal(42f, PlayerPrefs.GetFloat("cannon_current_damagechina"), 3);

		// Zeroing the damage shows that the reloaded 42 comes from the save.
		Global.cannon_current_damage = 0;
		Host.LoadScene(3);
		Frames(2);
		Assert.True(Drawn("Wave 2 incoming!\n Defeat 3 groups"));
		Assert.Equal(42f, Global.cannon_current_damage, 3);
	}

	[Theory]
	[InlineData(1, "mine", "chinalock", "china", 100)]
	[InlineData(3, "china", "sharklock", "harbour", 120)]
	public void LastWaveWins_BonusUnlocksAndContinueOpensTheNextLevel(int scene, string level, string unlock, string next, float menuX)
	{
		// One wave makes wave 1 the last, so completing it wins the level.
		Scenes.WaveCount = 1;
		MaxUpgrades();
		PlayerPrefs.SetInt("harbdone", 1);
		Play(scene, level);
		Assert.True(Until(() => Drawn("Wave 1\ncomplete"), 500, true));
		int coins = Global.player_cannon_coins;
		Frames(1);
		Assert.True(Drawn("victory!\nYou beat all waves"));
		Assert.True(Drawn("1000 coins awarded for beating 18 waves"));
		// The win pays a 1000-coin bonus and clears the level's saved wave, so the next visit
		// starts fresh.
		Assert.Equal(coins + 1000, PlayerPrefs.GetInt("cannonCoins"));
		Assert.Equal(1, PlayerPrefs.GetInt(unlock));
		Assert.Equal(0, PlayerPrefs.GetInt("cont" + level));

		// Continue returns to the menu with the next level saved and the menu placed on its
		// preview (100 for china, 120 for harbour).
		Click("Continue");
		Frames(1);
		Assert.Equal(0, Host.LoadedLevel);
		Assert.Equal(next, PlayerPrefs.GetString("level"));
		Assert.Equal(menuX, Scenes.MenuPosition.transform.position.x);
	}

	[Theory]
	[InlineData(3, null, 0)]
	[InlineData(8, "200 coins awarded for beating 8 waves", 200)]
	[InlineData(14, "400 coins awarded for beating 14 waves", 400)]
	public void LossAwardsCoinsByWavesReached(int waves, string award, int coins)
	{
		Play(1, "mine");
		Host.PressKey(KeyCode.Escape);
		Frames(1);
		Tap("exit");
		// After quitting, the saved wave is set to waves and default health to 1, so the reloaded
		// cannon falls quickly. The award follows: 3 waves pay nothing, 8 pay 200, 14 pay 400.
		PlayerPrefs.SetInt("contmine", waves);
		Global.player_total_health_default = 1;
		Host.LoadScene(1);
		Assert.True(Until(() => Drawn("defeat!\nYou reached " + waves + " waves"), 400));
		Assert.Equal(coins, PlayerPrefs.GetInt("cannonCoins"));
		// FirstOrDefault yields null when no award text is drawn, matching the null row.
		Assert.Equal(award, Host.Drawn.Select(d => d.Text).FirstOrDefault(t => t != null && t.Contains("coins awarded")));
		Assert.True(Drawn("Replay"));
	}

	[Fact]
	public void FiringTheLastBallSurrenders()
	{
		Play(1, "mine");
		Global.player_ammo_amount = 1;
		Tap("RightFire");
		// The last ball leaves ammo at 0, brings up the surrender screen, and removes the player's
		// cannon.
		Assert.Equal(0, Global.player_ammo_amount);
		Assert.True(Drawn("Surrended!\nOut Of Ammo"));
		Assert.True(Drawn("Replay") && Drawn("Quit"));
		Assert.False(Shown("UnionCannon(Clone)"));
	}

	[Theory]
	[InlineData(1, "mine", "confederate", "Defeat 3 groups", "UnionEnemyCannon(Clone)", "UnionSoldier(Clone)")]
	[InlineData(2, "valley", "union", "Defeat 3 groups", "ConfederateEnemyCannon(Clone)", "ConfederateSoldier(Clone)")]
	[InlineData(4, "harbour", "union", "Defeat 3 groups", "Ship(Clone)", "ConfederateSoldier(Clone)")]
	[InlineData(5, "shark", "union", "Defeat 1 ships", "SharkShip(Clone)|SharkShip2(Clone)", "ConfederateSharkBoat(Clone)")]
	public void EachLevelSpawnsItsEnemies(int scene, string level, string team, string goal, string first, string second)
	{
		Play(scene, level, team);
		Assert.True(Until(() => Drawn("Wave 1 incoming!\n " + goal), 40));
		// first may list alternatives split on '|', any one of which satisfies the check, within
		// 20 frames.
		Assert.True(Until(() => first.Split('|').Any(Shown) && Shown(second), 20));
	}

	[Fact]
	public void NoTeamSaved_PlaysUnionAgainstConfederateCavalry()
	{
		Play(1, "mine", null);
		// With no team saved, the level saves union itself.
		Assert.Equal("union", PlayerPrefs.GetString("team"));
		Assert.True(Shown("UnionCannon(Clone)"));
		// Up to 320 frames are allowed for the cavalry to arrive; only confederate cavalry may
		// appear.
		Assert.True(Until(() => Shown("ConfederateCavalryLead(Clone)"), 320));
		Assert.True(Shown("ConfederateCavalry(Clone)"));
		Assert.False(Shown("UnionCavalryLead(Clone)") || Shown("UnionCavalry(Clone)"));
	}

	[Fact]
	public void SunkBoatPaysFourCoinsWithTheFourDollarPopup()
	{
		MaxUpgrades();
		Play(5, "shark");
		// Firing until the first coins arrive, then the popup must read "$4" and never "$3".
		Assert.True(Until(() => Global.player_cannon_coins > 0, 100, true));
		Assert.Contains("$4", Host.Texts());
		Assert.DoesNotContain("$3", Host.Texts());
	}
}
