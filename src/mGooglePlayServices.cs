/*
 * Scene component that submits both leaderboard scores once in Start, and forwards its instance
 * methods to the static achievement and leaderboard screens.
 */
using UnityEngine;
using DG.Tweening;

public class mGooglePlayServices : MonoBehaviour
{
    void Start()
    {
        GooglePlayServices.OnAddLeaderboardKills();
        GooglePlayServices.OnAddLeaderboardRounds();
    }

    public void OnShowAchievements()
    {
        GooglePlayServices.OnShowAchievements();
    }

    public void OnShowLeaderboards()
    {
        GooglePlayServices.OnShowLeaderboards();
    }
}
