/*
 * Static entry points that forward game events to PlayGameServices: sign-in, showing the
 * achievements and leaderboards screens, submitting kill and round scores read from
 * PlayerPrefsSystem, and incrementing or unlocking achievements. The class keeps no state, so any
 * method can be called on its own without an instance.
 */
using UnityEngine;

public class CrossServiceSystem : MonoBehaviour {
    public static void OnSignIn()
    {
        PlayGameServices.authenticate();
    }

    public static void OnShowAchievements()
    {
        PlayGameServices.showAchievements();
    }

    public static void OnShowLeaderboards()
    {
        PlayGameServices.showLeaderboards();
    }

    public static void OnAddLeaderboardKills()
    {
        // The score sent is whatever PlayerPrefsSystem.GetKills returns at call time.
        PlayGameServices.submitScore("YOUR_LEADERBOARD_KILLS_ID", PlayerPrefsSystem.GetKills(), string.Empty);
    }

    public static void OnAddLeaderboardRounds()
    {
        PlayGameServices.submitScore("YOUR_LEADERBOARD_ROUNDS_ID", PlayerPrefsSystem.GetRounds(), string.Empty);
    }

    public static void OnIncrementAchievementsRounds()
    {
        // Each call advances a separate achievement by one step, so a single call to this method
        // counts toward all four at once.
        PlayGameServices.incrementAchievement("YOUR_ACHIEVEMENT_ROUNDS_1_ID", 1);
        PlayGameServices.incrementAchievement("YOUR_ACHIEVEMENT_ROUNDS_2_ID", 1);
        PlayGameServices.incrementAchievement("YOUR_ACHIEVEMENT_ROUNDS_3_ID", 1);
        PlayGameServices.incrementAchievement("YOUR_ACHIEVEMENT_ROUNDS_4_ID", 1);
    }

    public static void OnUnlockAchievementsCompanion()
    {
        PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_COMPANION_ID", true);
    }

    public static void OnUnlockAchievementsBadWord()
    {
        PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_BAD_WORD_ID", true);
    }
}
