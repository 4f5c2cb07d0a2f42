/*
 * Result of a player-stats load, exposing the PlayerStats alongside the Status it inherits from
 * Result.
 */
namespace Com.Google.Android.Gms.Games.Stats {
    public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result {
        PlayerStats getPlayerStats();
    }
}
