using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Starting a level as the menu would, and looking at it as the player does.</summary>
static class Field
{
	public static SpawnPoint Start(int level)
	{
		Global.OnAwake();
		Global.Reset();
		// what the shots and the mine's squads in these tests rely on
		Global.player_explosion_damage_current = 100;
		Global.player_explosion_radius_current = 10;
		Global.mine_soldier_starting_health = 100;
		Global.mine_officer_starting_health = 150;
		PlayerPrefs.SetString("team", "union");
		PlayerPrefs.SetInt("gamemode", 0);
		PlayerPrefs.SetInt("triplegains", 0);
		UnityEngine.Random.seed = 1;
		Host.LoadScene(level);
		Host.RunFrames(1);
		return GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint)) as SpawnPoint;
	}

	/// <summary>Every scene object of that name (Host.Find gives only the first).</summary>
	public static List<GameObject> All(params string[] names)
	{
		var list = new List<GameObject>();
		foreach (string name in names)
		{
			var some = new List<GameObject>();
			for (GameObject g; (g = Host.Find(name)) != null; some.Add(g)) g.name = "\u0001";
			some.ForEach(g => g.name = name);
			list.AddRange(some);
		}
		return list;
	}

	public static readonly string[] Enemies = { "ConfederateOfficer(Clone)", "ConfederateFlagOfficer(Clone)", "ConfederateSoldier(Clone)", "ConfederateEnemyCannon(Clone)" };

	/// <summary>The value drawn after a HUD caption such as "Score" or "Gold".</summary>
	public static string Hud(string caption)
	{
		int i = Host.Drawn.FindIndex(d => d.Text == caption);
		return i < 0 ? null : Host.Drawn[i + 1].Text;
	}

	public static bool Until(Func<bool> done, int frames)
	{
		for (int i = 0; i < frames && !done(); i++) Host.RunFrames(1);
		return done();
	}

	/// <summary>What a shell hitting it does (CannonBall sends ApplyDamage).</summary>
	public static void Hit(GameObject go) { go.SendMessage("ApplyDamage", 10000f); }

	public static object State(GameObject soldier) { return (soldier.GetComponent(typeof(SeekerLoopingClone)) as SeekerLoopingClone).GetState(); }
}

public class CombatTests : GameTest
{
	const int RUNAWAY = 5;

	// Job 10: each level's kinds come along their routes and the player is hit.
	[Theory]
	[InlineData(1, "ConfederateOfficer(Clone)", "ConfederateSoldier(Clone)", "ConfederateEnemyCannon(Clone)")]
	[InlineData(4, "Ship(Clone)", "ConfederateBoat(Clone)", "ConfederateBoatGuy(Clone)")]
	[InlineData(5, "ConfederateSharkBoat(Clone)", "ConfederateSharkBoatGuy(Clone)", "SharkShip")]
	public void EnemiesMarchInAndShootThePlayer(int level, params string[] kinds)
	{
		Field.Start(level);
		float health = Global.player_total_health_current;
		var seen = new Dictionary<string, (GameObject go, Vector3 at)>();
		for (int f = 0; f < 1800 && seen.Count < kinds.Length; f++)
		{
			Frames(1);
			foreach (string k in kinds.Where(k => !seen.ContainsKey(k)))
			{
				GameObject go = Host.Find(k) ?? Host.Find(k + "(Clone)") ?? Host.Find(k + "2(Clone)");
				if (go != null) seen[k] = (go, go.transform.position);
			}
		}
		Frames(450);
		foreach (string k in kinds)
		{
			Assert.True(seen.ContainsKey(k), k + " never came");
			Assert.True(Vector3.Distance(seen[k].go.transform.position, seen[k].at) > 5, k + " did not move");
		}
		Assert.True(Global.player_total_health_current < health);
	}

	// Job 11: fire button, ball, blast, kills, combo, score and coins on the HUD.
	[Fact]
	public void FireButtonShootsABallThatKillsScoresAndPays()
	{
		Field.Start(1);
		Frames(301);
		Assert.Equal("0", Field.Hud("Score"));
		int before = Field.All(Field.Enemies).Count;
		Tap("RightFire");
		Assert.NotNull(Host.Find("CannonBall_standalone(Clone)"));
		Assert.Equal("4999", Field.Hud("Ammo"));
		Frames(30);
		Assert.Null(Host.Find("CannonBall_standalone(Clone)"));
		int kills = before - Field.All(Field.Enemies).Count;
		Assert.True(kills >= 5, "killed " + kills);
		Assert.Contains("Epic kill!", Host.Texts());
		Assert.Equal((kills + 500).ToString(), Field.Hud("Score"));
		Assert.Equal("5", Field.Hud("Gold"));
	}

	// Job 11: kills scored in one frame make a combo by their number.
	[Theory]
	[InlineData(2, 200, 1, "Double kill!")]
	[InlineData(3, 300, 2, "Triple kill!")]
	[InlineData(4, 400, 4, "Quad kill!")]
	[InlineData(8, 500, 5, "Epic kill!")]
	[InlineData(9, 1000, 10, "Legendary kill!")]
	public void KillsInOneFrameMakeACombo(int kills, int bonus, int coins, string shown)
	{
		Field.Start(1);
		Frames(30);
		Field.All(Field.Enemies).Take(kills).ToList().ForEach(Field.Hit);
		Frames(3);
		Assert.Equal((kills + bonus).ToString(), Field.Hud("Score"));
		Assert.Equal(coins.ToString(), Field.Hud("Gold"));
		Assert.Contains(shown, Host.Texts());
	}

	// Issue 6: the blast uses Global's current radius and damage; damage adds up over shots.
	[Fact]
	public void ExplosionRadiusAndDamageFromGlobalDecideWhoDies()
	{
		SpawnPoint spawn = Field.Start(1);
		Frames(300);
		int officers = Field.All("ConfederateOfficer(Clone)", "ConfederateFlagOfficer(Clone)").Count;
		Global.player_explosion_radius_current = 0.1f;
		Global.player_explosion_damage_current = 1000;
		Tap("RightFire");
		Frames(40);
		Assert.Equal(0, spawn.GetScore());
		Global.player_explosion_radius_current = 100;
		Global.player_explosion_damage_current = 60;
		Tap("RightFire");
		Frames(40);
		Assert.Equal(0, spawn.GetScore());
		Tap("RightFire");
		Frames(40);
		Assert.Empty(Field.All("ConfederateSoldier(Clone)"));
		Assert.Equal(officers, Field.All("ConfederateOfficer(Clone)", "ConfederateFlagOfficer(Clone)").Count);
	}

	// Issue 8 item 5: a soldier fleeing from waypoint 0 must not read runAwayPoints[-1].
	[Fact]
	public void LeaderlessSoldierFleeingFromTheStartOfItsRouteIsRemoved()
	{
		// The opening squads head straight for the player: their officers never pass waypoint 0.
		Field.Start(1);
		Frames(30);
		Field.All("ConfederateOfficer(Clone)", "ConfederateFlagOfficer(Clone)").ForEach(Field.Hit);
		Frames(15);
		List<GameObject> soldiers = Field.All("ConfederateSoldier(Clone)");
		Assert.InRange(soldiers.Count, 1, 7);
		Assert.DoesNotContain(soldiers, s => object.Equals(Field.State(s), RUNAWAY));
	}

	// Issue 6 / job 10: a fled soldier counted once; shot later it only scores (JustScore).
	[Fact]
	public void FledSoldierShotLaterScoresButCountsOnce()
	{
		SpawnPoint spawn = Field.Start(2);
		GameObject officer = null;
		Assert.True(Field.Until(() => (officer = Field.All("ConfederateOfficer(Clone)", "ConfederateFlagOfficer(Clone)").FirstOrDefault(o =>
			(o.GetComponent(typeof(SeekerLoopingOfficer)) as SeekerLoopingOfficer).GetCurrentWayPoint() >= 3)) != null, 600));
		// The game reseeds Random with the whole second: in second 14 a leaderless soldier flees.
		Field.Until(() => Time.time >= 14.5f, 900);
		Field.Hit(officer);
		GameObject fled = null;
		Assert.True(Field.Until(() => (fled = Field.All("ConfederateSoldier(Clone)").FirstOrDefault(s => object.Equals(Field.State(s), RUNAWAY))) != null, 10));
		Field.Hit(fled);
		Frames(2);
		Assert.Equal(2, spawn.GetScore());
		// all three groups out; every unit but one killed at once: the wave stays open
		Frames(900);
		List<GameObject> rest = Field.All(Field.Enemies);
		rest.Skip(1).ToList().ForEach(Field.Hit);
		Frames(30);
		Assert.False(Drawn("Wave 1\ncomplete"));
		Field.Hit(rest[0]);
		Frames(3);
		Assert.True(Drawn("Wave 1\ncomplete"));
	}

	// Issue 12 / job 10: a ship that turned to leave was counted; sunk then, it only scores and the wave waits for its boat.
	[Fact]
	public void ShipSunkWhileLeavingCountsOnce()
	{
		SpawnPoint spawn = Field.Start(4);
		GameObject ship = null;
		Assert.True(Field.Until(() => (ship = Host.Find("Ship(Clone)")) != null
			&& object.Equals((ship.GetComponent(typeof(SeekerLoopingShip)) as SeekerLoopingShip).GetState(), 8), 3000));
		GameObject boat = Host.Find("ConfederateBoat(Clone)");
		Assert.NotNull(boat);
		Field.All(Field.Enemies.Concat(new[] { "ConfederateBoat(Clone)", "ConfederateBoatGuy(Clone)" }).ToArray()).Where(e => e != boat).ToList().ForEach(Field.Hit);
		Frames(3);
		int score = spawn.GetScore();
		Field.Hit(ship);
		Frames(3);
		Assert.Equal(score + 1, spawn.GetScore());
		Assert.False(Drawn("Wave 1\ncomplete"));
		Field.Hit(boat);
		Assert.True(Field.Until(() => Drawn("Wave 1\ncomplete"), 10));
	}

	// Job 10: a harbour ship that comes within 15 of the player stops there and fires on it.
	[Fact]
	public void ShipNearThePlayerStopsAndFires()
	{
		Field.Start(4);
		Host.Find("shipwaypoint14").transform.position = new Vector3(0, 0, 5);
		float health = Global.player_total_health_current;
		GameObject ship = null;
		Assert.True(Field.Until(() => (ship = Host.Find("Ship(Clone)")) != null && object.Equals((ship.GetComponent(typeof(SeekerLoopingShip)) as SeekerLoopingShip).GetState(), 1), 3000));
		Vector3 at = ship.transform.position;
		Frames(60);
		Assert.Equal(at, ship.transform.position);
		Assert.True(Global.player_total_health_current < health);
	}

	// Job 10: a boat whose route comes within 15 of the player stops there and lands its men.
	[Fact]
	public void BoatNearThePlayerStopsAndLandsItsMen()
	{
		Field.Start(4);
		for (int n = 1; n <= 3; n++)
			Host.Find("boatwaypoint" + n + "4").transform.position = new Vector3(0, 0, 5);
		GameObject boat = null;
		Assert.True(Field.Until(() => (boat = Host.Find("ConfederateBoat(Clone)")) != null, 3000));
		Assert.True(Field.Until(() => Host.Find("ConfederateBoatGuy(Clone)") != null, 900));
		Assert.InRange(Vector3.Distance(boat.transform.position, Vector3.zero), 14, 16);
	}

	// Job 10: cavalry riding off the field counts toward the wave (by itself, not by kills).
	[Fact]
	public void CavalryThatRodeOffCountsTowardTheWave()
	{
		SpawnPoint spawn = Field.Start(1);
		Assert.True(Field.Until(() => Host.Find("ConfederateCavalryLead(Clone)") != null, 1200));
		Assert.True(Field.Until(() => Field.All("ConfederateCavalryLead(Clone)", "ConfederateCavalry(Clone)").Count == 0, 900));
		Assert.Equal(0, spawn.GetScore());
		Global.player_explosion_radius_current = 100;
		Global.player_explosion_damage_current = 10000;
		Tap("RightFire");
		Frames(40);
		Assert.Empty(Field.All(Field.Enemies));
		Assert.True(Drawn("Wave 1\ncomplete"));
	}

	// Issue 6: enemy fire lowers health; at zero the cannon is destroyed and the level lost.
	[Fact]
	public void EnemyFireLowersHealthAndEndsTheLevelAtZero()
	{
		Field.Start(1);
		Global.player_total_health_current = 20;
		Assert.True(Field.Until(() => Global.player_total_health_current < 20, 600));
		Assert.Null(Host.Drawn.FirstOrDefault(d => d.Text.StartsWith("defeat")));
		Assert.True(Field.Until(() => Drawn("defeat!\nYou reached 0 waves"), 600));
		Assert.Null(Host.Find("UnionCannon(Clone)"));
	}

	// Job 12: a mortar strike spends a stored shell (saved) and blasts the front.
	[Fact]
	public void MortarTapLaunchesAShellThatBlastsTheFront()
	{
		SpawnPoint spawn = Field.Start(1);
		Global.player_mortar_amount = 2;
		Frames(300);
		Tap("MortarButton");
		Assert.NotNull(Host.Find("MortarShell(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt("mortaramount"));
		Assert.True(Field.Until(() => Host.Find("MortarShell(Clone)") == null, 120));
		Frames(3);
		Assert.True(spawn.GetScore() > 0);
	}

	// Job 12: with no mortars / zoom locked the button opens the shop instead.
	[Theory]
	[InlineData("MortarButton")]
	[InlineData("ZoomButton")]
	public void ButtonWithNothingBoughtOpensTheShop(string button)
	{
		Field.Start(1);
		Frames(30);
		Assert.False(Host.Find("ShopCamera").activeInHierarchy);
		Tap(button);
		Assert.True(Host.Find("ShopCamera").activeInHierarchy);
		Assert.True(Time.timeScale < 0.001f);
		Assert.Null(Host.Find("MortarShell(Clone)"));
	}

	// Job 12: zoom narrows the camera's field of view and a second tap restores it.
	[Fact]
	public void ZoomButtonNarrowsAndRestoresTheView()
	{
		Field.Start(1);
		Global.player_zoom_unlock = 1;
		Camera cam = Host.Find("Camera").GetComponent(typeof(Camera)) as Camera;
		Tap("ZoomButton");
		Frames(60);
		Assert.InRange(cam.fieldOfView, 20, 22);
		Tap("ZoomButton");
		Frames(60);
		Assert.InRange(cam.fieldOfView, 58, 60);
	}

	// Job 12: the joystick aims camera and cannon; turning plays the push, stopping freezes it.
	[Fact]
	public void JoystickTurnsCameraAndCannonWhichPlaysItsPush()
	{
		SpawnPoint spawn = Field.Start(1);
		GameObject cannon = spawn.GetPlayerObject();
		Animation anim = cannon.GetComponent(typeof(Animation)) as Animation;
		(Host.Find("LeftJoystick").GetComponent(typeof(Joystick)) as Joystick).position = new Vector2(1, 0);
		Frames(15);
		Assert.InRange(Host.Find("Camera").transform.rotation.eulerAngles.y, 15, 25);
		Assert.InRange(cannon.transform.rotation.eulerAngles.y, 15, 25);
		Assert.Equal("cannonpush", anim.playing);
		Assert.Equal(-2f, anim["cannonpush"].speed);
		(Host.Find("LeftJoystick").GetComponent(typeof(Joystick)) as Joystick).position = Vector2.zero;
		Frames(2);
		Assert.Equal(0f, anim["cannonpush"].speed);
	}
}
