// Stands in for Google Play Games (GooglePlayGames, GooglePlayGames.BasicApi): a platform whose local user
// is the local test account.
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            /// <summary>
            /// No email is requested and nothing is recorded, so Build gives an empty
            /// configuration.
            /// </summary>
            public Builder RequestEmail() { return this; }
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }
}

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;
        readonly LocalUser user = new LocalUser();

        public static bool DebugLogEnabled { get; set; }

        public ILocalUser localUser { get { return user; } }

        /// <summary>
        /// The configuration is ignored here, where the real platform builds its client from it.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { instance = new PlayGamesPlatform(); }

        /// <summary>Makes Play Games the platform behind Social.</summary>
        public static PlayGamesPlatform Activate()
        {
            if (instance == null) instance = new PlayGamesPlatform();
            Social.Active = instance;
            return instance;
        }

        public void SignOut()
        {
            user.SignOut();
            if (DebugLogEnabled) Debug.Log("[Play Games] signed out");
        }
    }
}
