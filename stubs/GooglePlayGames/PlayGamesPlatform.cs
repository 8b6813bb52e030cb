// Stand-in for GooglePlayGames.PlayGamesPlatform, the Play Games plugin's Social platform.
// Activate makes it Social.Active with a client from PlayGamesClientFactory (AndroidClient in the
// player); the local user signs in through the client, ReportScore keeps the best score per
// leaderboard there and ShowLeaderboardUI shows that leaderboard.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform instance;

        private readonly IPlayGamesClient client;
        private readonly PlayGamesLocalUser user;

        private PlayGamesPlatform(IPlayGamesClient client)
        {
            this.client = client;
            user = new PlayGamesLocalUser(client);
        }

        /// <summary>
        /// Makes the one platform of this run (created on first use) Social.Active and returns it.
        /// A run starts with Social.Active null (Engine.Reset), so a new run gets a new platform
        /// with nobody signed in and no scores.
        /// </summary>
        public static PlayGamesPlatform Activate()
        {
            if (instance == null || Social.Active == null)
            {
                instance = new PlayGamesPlatform(PlayGamesClientFactory.GetPlatformPlayGamesClient());
            }
            Social.Active = instance;
            return instance;
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            client.SubmitScore(board, score, callback);
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            client.ShowLeaderboardUI(leaderboardId);
        }

        private class PlayGamesLocalUser : ILocalUser
        {
            private readonly IPlayGamesClient client;

            public PlayGamesLocalUser(IPlayGamesClient client)
            {
                this.client = client;
            }

            public void Authenticate(Action<bool> callback)
            {
                client.Authenticate(callback);
            }
        }
    }
}
