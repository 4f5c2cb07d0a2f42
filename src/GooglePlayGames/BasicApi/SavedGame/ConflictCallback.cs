/*
 * Manual save-conflict handler that receives the metadata and bytes of both competing versions and
 * a resolver to pick one.
 */
namespace GooglePlayGames.BasicApi.SavedGame {
    public delegate void ConflictCallback(IConflictResolver resolver, ISavedGameMetadata original, byte[] originalData, ISavedGameMetadata unmerged, byte[] unmergedData);
}
