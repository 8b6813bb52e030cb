namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.Android;
    using UnityEngine;

    /// <summary>
    /// Factory creating the correct implementation of the IPlayGamesClient
    /// depending on platform being used and setup.
    /// </summary>
    internal class PlayGamesClientFactory
    {
        /// <summary>Initializes a new instance of the <see cref="GooglePlayGames.PlayGamesClientFactory"/> class.</summary>
        public PlayGamesClientFactory()
        {
        }

        /// <summary>
        /// Gets the platform-specific Play Games client.
        /// </summary>
        /// <returns>The platform-specific Play Games client.</returns>
        internal static IPlayGamesClient GetPlatformPlayGamesClient()
        {
            if (Application.isEditor)
            {
                return new DummyClient();
            }

            return new AndroidClient();
        }
    }
}
