/*
 * Automatic rule for save conflicts: keep the longest play time, the original, or the unmerged
 * version.
 */
namespace GooglePlayGames.BasicApi.SavedGame {
    public enum ConflictResolutionStrategy {
        UseLongestPlaytime = 0,
        UseOriginal = 1,
        UseUnmerged = 2,
    }
}
