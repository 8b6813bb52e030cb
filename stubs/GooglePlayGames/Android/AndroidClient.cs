// Stand-in for GooglePlayGames.Android.AndroidClient, the Play Games client on a device: signing
// in succeeds, and each leaderboard keeps the player's best score in memory for this run.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace GooglePlayGames.Android
{
    public class AndroidClient : IPlayGamesClient
    {
        private readonly object gate = new object();
        private readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
        private bool signedIn;

        public void Authenticate(Action<bool> callback)
        {
            bool wasSignedIn;
            lock (gate)
            {
                wasSignedIn = signedIn;
                // Sign-in always succeeds in this stub, with no account or network, unlike the
                // real client, which can fail and pass false.
                signedIn = true;
            }
            if (!wasSignedIn)
            {
                Engine.Print("play games: signed in");
            }
            if (callback != null)
            {
                callback(true);
            }
        }

        public void SubmitScore(string leaderboardId, long score, Action<bool> callback)
        {
            bool accepted;
            lock (gate)
            {
                accepted = signedIn;
                if (accepted)
                {
                    long best;
                    if (!bestScores.TryGetValue(leaderboardId, out best) || score > best)
                    {
                        // Only this run's best score per leaderboard is kept in memory; the real
                        // client sends scores to the Play Games servers.
                        bestScores[leaderboardId] = score;
                    }
                }
            }
            if (!accepted)
            {
                Debug.LogError("AndroidClient.SubmitScore: not signed in, score " + score + " not submitted");
            }
            if (callback != null)
            {
                callback(accepted);
            }
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            string line;
            lock (gate)
            {
                if (!signedIn)
                {
                    line = null;
                }
                else
                {
                    long best;
                    line = "leaderboard " + leaderboardId + ": "
                        + (bestScores.TryGetValue(leaderboardId, out best) ? "best score " + best : "no score");
                }
            }
            if (line == null)
            {
                Debug.LogError("AndroidClient.ShowLeaderboardUI: not signed in");
                return;
            }
            Engine.Print(line);
        }
    }
}
