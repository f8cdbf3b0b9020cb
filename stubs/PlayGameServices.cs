// Stand-in for the Google Play Games plugin (a sign-in service, not rebuilt): logs each call and keeps what it was told.
using System.Collections.Generic;
using UnityEngine;

public static class PlayGameServices
{
	public static bool signedIn;
	public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
	public static readonly Dictionary<string, int> steps = new Dictionary<string, int>();
	public static readonly HashSet<string> unlocked = new HashSet<string>();

	public static void authenticate()
	{
		signedIn = true;
		Debug.Log("Google Play: signed in");
	}

	public static void showAchievements() { Debug.Log("Google Play: achievements screen"); }
	public static void showLeaderboards() { Debug.Log("Google Play: leaderboards screen"); }

	public static void submitScore(string leaderboardId, long score, string scoreTag)
	{
		scores[leaderboardId] = score;
		Debug.Log("Google Play: score " + score + " to " + leaderboardId);
	}

	public static void incrementAchievement(string achievementId, int numSteps)
	{
		int now;
		steps[achievementId] = (steps.TryGetValue(achievementId, out now) ? now : 0) + numSteps;
		Debug.Log("Google Play: " + achievementId + " at " + steps[achievementId] + " steps");
	}

	public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
	{
		unlocked.Add(achievementId);
		Debug.Log("Google Play: unlocked " + achievementId);
	}
}
