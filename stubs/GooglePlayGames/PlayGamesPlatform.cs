// Stand-in for the Play Games plugin, the sign-in service: configuration and activation only;
// sign-in and reports go through UnityEngine.Social, which refuses them here.
using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public sealed class PlayGamesPlatform
    {
        private static PlayGamesClientConfiguration configuration;

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            PlayGamesPlatform.configuration = configuration;
        }

        public static void Activate()
        {
            Console.WriteLine("PlayGamesPlatform: activated as the social platform" + (configuration == null ? " without a configuration" : ""));
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public sealed class PlayGamesClientConfiguration
    {
        public sealed class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }
}
