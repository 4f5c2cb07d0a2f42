/*
 * Platform hooks that build the configuration, create a token client per player, and fetch player
 * stats from a native API-client pointer, answering through a callback.
 */
using GooglePlayGames.Native.PInvoke;

namespace GooglePlayGames {
    internal interface IClientImpl {
        PlatformConfiguration CreatePlatformConfiguration();
        TokenClient CreateTokenClient(string playerId, bool reset);
        void GetPlayerStats(global::System.IntPtr apiClientPtr, global::System.Action<GooglePlayGames.BasicApi.CommonStatusCodes, GooglePlayGames.BasicApi.PlayerStats> callback);
    }
}
