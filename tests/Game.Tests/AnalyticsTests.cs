using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;
using Xunit;

/// <summary>Jobs 7 (analytics) and 8 (remote settings), from the menu's first start.</summary>
public class AnalyticsTests : GameTest
{
	// SetVars rewrites most of Global, whose statics outlive the test: put them back afterwards.
	readonly Dictionary<FieldInfo, object> global = typeof(Global).GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));

	public override void Dispose()
	{
		foreach (KeyValuePair<FieldInfo, object> f in global)
			f.Key.SetValue(null, f.Value);
		base.Dispose();
	}

	static string User { get { return SystemInfo.deviceUniqueIdentifier; } }

	string DataFile { get { return Path.Combine(dataDir, "zalravan_data", User); } }

	// The "id" and "data" of each event in a posted batch.
	static List<string[]> Events(Dictionary<string, string> batch)
	{
		using JsonDocument doc = JsonDocument.Parse(batch["events"]);
		return doc.RootElement.EnumerateArray().Select(e => new[] { e.GetProperty("id").GetString(), e.GetProperty("data").GetString() }).ToList();
	}

	static List<string[]> AllEvents(WebListener web) { lock (web.Batches) return web.Batches.SelectMany(Events).ToList(); }

	static string Settings(int defenceCost)
	{
		return File.ReadAllText("/work/shared/setvars-example.json").Replace("\"defence_level_cost_one\": 200", "\"defence_level_cost_one\": " + defenceCost);
	}

	// Job 7: the first start logs in, pings and records the coin count; each Analyse uploads a batch.
	[Fact]
	public void FirstMenuStartUploadsLoginPingAndEvents()
	{
		using WebListener web = new WebListener { Settings = Settings(200) };
		Host.LoadScene(0);
		Frames(3);
		Dictionary<string, string> first;
		lock (web.Batches) first = web.Batches[0];
		Assert.Equal("cannondefense", first["app"]);
		Assert.Equal("unity", first["platform"]);
		Assert.Equal(User, first["user"]);
		Assert.False(string.IsNullOrEmpty(first["session"]));
		List<string[]> events = AllEvents(web);
		Assert.Equal(new[] { "ping", "user-login", "user-record" }, events.Select(e => e[0]));
		Assert.Contains("&new_user=true&Build=Android&", events[1][1]);
		Assert.Contains("&type=CoinCount&TotalCoins=0", events[2][1]);
		Assert.Equal(1, PlayerPrefs.GetInt("NewUser"));
		Assert.Contains("&UserGroup=" + (PlayerPrefs.GetInt("UserGroup") == 1 ? "A" : "B"), events[1][1]);
		// Written to the user's data file, which the upload then empties.
		Assert.True(File.Exists(DataFile));
		Assert.Equal("", File.ReadAllText(DataFile));
	}

	// Job 7: a returning player logs in again with the saved group; a level start is uploaded in
	// the same session.
	[Fact]
	public void ReturningPlayerKeepsGroupAndLevelStartIsUploaded()
	{
		Global.userGroup = 0;
		PlayerPrefs.SetInt("NewUser", 1);
		PlayerPrefs.SetInt("UserGroup", 2);
		PlayerPrefs.SetString("team", "union");
		using WebListener web = new WebListener { Settings = Settings(200) };
		Host.LoadScene(0);
		Frames(3);
		Host.LoadScene(1);
		Frames(3);
		List<string[]> events = AllEvents(web);
		Assert.Equal(2, Global.userGroup);
		Assert.EndsWith("&new_user=false&UserGroup=B", events.Single(e => e[0] == "user-login")[1]);
		Assert.EndsWith("&type=LevelStarted&Level=mine&Team=union", events.Last()[1]);
		lock (web.Batches) Assert.Single(web.Batches.Select(b => b["session"]).Distinct());
	}

	// Job 7 rule: every event is written as one line; more than 256 waiting go 256 to a batch,
	// the rest stay in the data file for the next upload.
	[Fact]
	public void UploadSendsAtMost256AndKeepsTheRest()
	{
		using WebListener web = new WebListener { Settings = Settings(200) };
		Host.LoadScene(0);
		Frames(3);
		int before;
		lock (web.Batches) before = web.Batches.Count;
		for (int i = 0; i < 257; i++)
			Pingflux.Ping();
		Pingflux.FlushBuffer();
		Frames(1);
		Assert.Equal(257, File.ReadAllLines(DataFile).Length);
		Assert.StartsWith("{\"id\":\"ping\",\"data\":\"time=", File.ReadAllLines(DataFile)[256]);
		Pingflux.Upload();
		Pingflux.FlushBuffer();
		Frames(2);
		Assert.Single(File.ReadAllLines(DataFile));
		Pingflux.Upload();
		Pingflux.FlushBuffer();
		Frames(2);
		lock (web.Batches)
			Assert.Equal(new[] { 256, 1 }, web.Batches.Skip(before).Select(b => Events(b).Count));
		Assert.Equal("", File.ReadAllText(DataFile));
	}

	// Job 8: the group's settings file is applied by Global.SetVars before the cost labels are set;
	// the saved upgrade levels take the server's tiers at once.
	[Fact]
	public void RemoteSettingsChangeUpgradeCost()
	{
		Global.OnAwake();
		Global.Reset();
		Global.player_cannon_damage_level = 2;
		Global.player_explosion_radius_level = 1;
		string settings = Settings(321).Replace("\"player_explosion_damage_inc_two\": 150", "\"player_explosion_damage_inc_two\": 160")
			.Replace("\"player_explosion_radius_inc_one\": 12", "\"player_explosion_radius_inc_one\": 13")
			.Replace("\"player_defence_default\": 1,", "\"player_defence_default\": 0.7,");
		using WebListener web = new WebListener { Settings = settings };
		Host.LoadScene(0);
		Frames(3);
		Assert.Equal(321, Global.defence_level_cost_one);
		Assert.Equal(new[] { 160f, 13f, 0.7f }, new[] { Global.player_explosion_damage_current, Global.player_explosion_radius_current, Global.player_defence_current });
		Assert.Equal("Cost: 321", (Host.Find("defCostText").GetComponent(typeof(TextMesh)) as TextMesh).text);
		Assert.DoesNotContain(AllEvents(web), e => e[1].Contains("ABloadFailed"));
	}

	// Job 8: an empty answer (as from a dead server) keeps Global as it was and sends ABloadFailed.
	[Fact]
	public void EmptySettingsAnswerSendsABloadFailed()
	{
		Global.Reset();
		Global.defence_level_cost_one = 200;
		using WebListener web = new WebListener();
		Host.LoadScene(0);
		Frames(3);
		Assert.Equal("Cost: 200", (Host.Find("defCostText").GetComponent(typeof(TextMesh)) as TextMesh).text);
		Assert.EndsWith("&type=ABloadFailed&UserGroup=default", AllEvents(web).Single(e => e[1].Contains("ABloadFailed"))[1]);
	}
}
