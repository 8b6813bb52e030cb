// Stand-in for GooglePlayGames.BasicApi.DummyClient, the Play Games client used in the editor:
// it logs each call and answers false.
using System;
using UnityEngine;

namespace GooglePlayGames.BasicApi
{
    public class DummyClient : IPlayGamesClient
    {
        public void Authenticate(Action<bool> callback)
        {
            Debug.Log("DummyClient.Authenticate: not signed in");
            if (callback != null)
            {
                callback(false);
            }
        }

        public void SubmitScore(string leaderboardId, long score, Action<bool> callback)
        {
            Debug.Log("DummyClient.SubmitScore " + leaderboardId + " " + score + ": not submitted");
            if (callback != null)
            {
                callback(false);
            }
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Debug.Log("DummyClient.ShowLeaderboardUI " + leaderboardId + ": nothing to show");
        }
    }
}
