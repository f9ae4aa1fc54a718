namespace GooglePlayGames
{
    using System;
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.BasicApi.SavedGame;
    using GooglePlayGames.Native.PInvoke;
    using UnityEngine;

    ///<summary>
    /// General interface for platform specific operations
    /// Since GPGS supports multiple platforms this allows us to inject
    /// platform specific implementations as necessary.
    ///</summary>
    internal interface IClientImpl
    {
        /// <summary>
        /// Turns the shared client configuration into the native platform configuration.
        /// </summary>
        GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(PlayGamesClientConfiguration clientConfig);

        /// <summary>
        /// reset is passed through to decide how the token client is created.
        /// </summary>
        TokenClient CreateTokenClient(bool reset);

        /// <summary>
        /// Answers through the callback with a status code together with the stats.
        /// </summary>
        void GetPlayerStats(IntPtr apiClientPtr, System.Action<CommonStatusCodes, PlayerStats> callback);

        /// <summary>
        /// Takes the native API client pointer and a Gravity value.
        /// </summary>
        void SetGravityForPopups(IntPtr apiClient, Gravity gravity);


    }
}
