/*
 * Signs the local user in through Social and, only on success, opens the Play Games leaderboard
 * UI.
 */
using UnityEngine;
using GooglePlayGames;

public class RankButton: MonoBehaviour
{
    public void ShowLeaderboard()
    {
        Social.localUser.Authenticate((bool success) => {
            if (success) {
                PlayGamesPlatform.Instance.ShowLeaderboardUI ("YOUR_LEADERBOARD_ID");
            }
        });

    }
}
