using Example;
using UnityEngine;
using Xunit;

/// <summary>Job 14: the older OnGUI screens, whose LoadLevel numbers follow another build.</summary>
public class ScreenTests : GameTest
{
	// A mission button loads the scene number it names (level 1 is scene 2: the valley here).
	[Fact]
	public void HudMissionButtonLoadsItsScene()
	{
		Host.LoadScene(Scenes.LevelMenueHudScene);
		Frames(1);
		Click("1");
		Assert.Equal(2, Host.LoadedLevel);
		Assert.Null(Host.Find("LevelMenueHud"));
		Assert.Equal("valley", (Host.Find("SpawnPoint").GetComponent(typeof(SpawnPoint)) as SpawnPoint).level);
	}

	// Locked missions have no button; the skirmish toggle needs its unlock and saves the mode;
	// Scores (scene 14, not in this build) leaves the screen as it is; back opens the menu.
	[Fact]
	public void HudLocksSkirmishToggleAndSceneNumbers()
	{
		PlayerPrefs.SetInt("gamemode", 1);
		PlayerPrefs.SetInt("harblock", 1);
		Host.LoadScene(Scenes.LevelMenueHudScene);
		Frames(1);
		Assert.False(Drawn("3"));
		Assert.True(Drawn("4"));
		Assert.False(Drawn("Skirmish Mode: On"));
		PlayerPrefs.SetInt("skirmunlock", 1);
		Frames(1);
		Click("Skirmish Mode: On");
		Frames(1);
		Assert.Equal(0, PlayerPrefs.GetInt("gamemode"));
		Click("Skirmish Mode: Off");
		Frames(1);
		Assert.Equal(1, PlayerPrefs.GetInt("gamemode"));
		Assert.True(Drawn("Skirmish Mode: On"));
		Click("Scores");
		Frames(1);
		Assert.NotNull(Host.Find("LevelMenueHud"));
		Assert.True(Drawn("Scores"));
		Click("back");
		Assert.Equal(0, Host.LoadedLevel);
		Assert.Null(Host.Find("LevelMenueHud"));
	}

	// Play saves "valley" and asks for scene 8, which this build does not hold, so the preview
	// stays; back asks for scene 1 (the mine here).
	[Fact]
	public void BridgePreviewPlayAndBack()
	{
		PlayerPrefs.SetString("level", "mine");
		Host.LoadScene(Scenes.LevelPreviewBridgeScene);
		Frames(1);
		Assert.True(Drawn("Bridge"));
		Click("Play");
		Frames(1);
		Assert.Equal("valley", PlayerPrefs.GetString("level"));
		Assert.NotNull(Host.Find("LevelPreviewBridge"));
		Click("back");
		Assert.Equal(1, Host.LoadedLevel);
		Assert.Null(Host.Find("LevelPreviewBridge"));
	}
}
