// Stand-in for the Google Play Games sign-in service: the platform is supported, and a user is signed in once
// Social.localUser.Authenticate has run; scores and achievements go through UnityEngine.Social.
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        static PlayGamesPlatform instance;

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlayGamesPlatform();
                }
                return instance;
            }
        }

        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration)
        {
            instance = new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Activate()
        {
            return Instance;
        }

        public bool IsAuthenticated()
        {
            return Social.signedIn;
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    // The game imports this namespace but uses nothing from it.
    internal static class SavedGameNamespace
    {
    }
}

namespace GooglePlayGames.OurUtils
{
    public static class PlatformUtils
    {
        public static bool Supported { get { return true; } }
    }
}
