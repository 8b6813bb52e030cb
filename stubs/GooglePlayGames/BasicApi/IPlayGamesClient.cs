// Stand-in for GooglePlayGames.BasicApi.IPlayGamesClient, the Play Games plugin's client
// interface, with just what PlayGamesPlatform calls: sign in, submit a score and show a
// leaderboard.
using System;

namespace GooglePlayGames.BasicApi
{
    public interface IPlayGamesClient
    {
        void Authenticate(Action<bool> callback);

        void SubmitScore(string leaderboardId, long score, Action<bool> callback);

        void ShowLeaderboardUI(string leaderboardId);
    }
}
