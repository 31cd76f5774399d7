// Stand-in for the Game Center plug-in (GameCenterBinding, GameCenterLeaderboardTimeScope).
// No Game Center here: reports are printed and kept in memory; the Game Center screens are one printed line.
using System;
using System.Collections.Generic;

public enum GameCenterLeaderboardTimeScope
{
	AllTime
}

public static class GameCenterBinding
{
	// Every score reported, in order (for tests to read).
	public static List<(string leaderboardId, long score)> reportedScores = new List<(string leaderboardId, long score)>();
	// Every achievement progress reported, in order (for tests to read).
	public static List<(string achievementId, float percentComplete)> reportedAchievements = new List<(string achievementId, float percentComplete)>();

	public static void reportScore(long score, string leaderboardId)
	{
		reportedScores.Add((leaderboardId, score));
		Console.WriteLine("Game Center: score " + score + " reported to leaderboard \"" + leaderboardId + "\"");
	}

	public static void reportAchievement(string achievementId, float percentComplete)
	{
		reportedAchievements.Add((achievementId, percentComplete));
		Console.WriteLine("Game Center: achievement \"" + achievementId + "\" reported at " + percentComplete.ToString(System.Globalization.CultureInfo.InvariantCulture) + "%");
	}

	public static void showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope timeScope)
	{
		Console.WriteLine("Game Center: the leaderboards (" + timeScope + ") would show here");
	}

	public static void showAchievements()
	{
		Console.WriteLine("Game Center: the achievements would show here");
	}
}
