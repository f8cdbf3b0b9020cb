/*
 * Static wrappers that pass sign-in, achievement and leaderboard requests to PlayGameServices. The
 * leaderboard scores come from totals stored in PlayerPrefsSystem.
 */
using UnityEngine;
using UnityEngine.Analytics;
using DG.Tweening;

public static class GooglePlayServices
{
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
        // Submits the kill total that PlayerPrefsSystem returns when this is called. The third
        // argument is an empty string.
        PlayGameServices.submitScore("YOUR_LEADERBOARD_KILLS_ID", PlayerPrefsSystem.GetKills(), string.Empty);
    }

    public static void OnAddLeaderboardRounds()
    {
        PlayGameServices.submitScore("YOUR_LEADERBOARD_ROUNDS_ID", PlayerPrefsSystem.GetRounds(), string.Empty);
    }

    public static void OnIncrementAchievementsRounds()
    {
        // A single call advances all four achievements by one step each, so every tier counts the
        // same event.
        PlayGameServices.incrementAchievement("YOUR_ACHIEVEMENT_ROUNDS_1_ID", 1);
        PlayGameServices.incrementAchievement("YOUR_ACHIEVEMENT_ROUNDS_2_ID", 1);
        PlayGameServices.incrementAchievement("YOUR_ACHIEVEMENT_ROUNDS_3_ID", 1);
        PlayGameServices.incrementAchievement("YOUR_ACHIEVEMENT_ROUNDS_4_ID", 1);
    }
 
    public static void OnUnlockAchievementsCompanion()
    {
        // Both unlock methods pass true as the second argument.
        PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_COMPANION_ID", true);
    }

    public static void OnUnlockAchievementsBadWord()
    {
        PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_BAD_WORD_ID", true);
    }

}
