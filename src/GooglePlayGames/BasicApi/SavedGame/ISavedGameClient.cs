/*
 * Cloud-save client that opens files by name, then reads or commits them using the metadata the
 * open callback returns. Every call reports through a status callback except Delete.
 */
using System.Collections.Generic;
using GooglePlayGames;

namespace GooglePlayGames.BasicApi.SavedGame {
    public interface ISavedGameClient {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, global::System.Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        /// <summary>
        /// When prefetchDataOnConflict is true, the conflict callback also receives the bytes of
        /// both versions.
        /// </summary>
        void OpenWithManualConflictResolution(string filename, DataSource source, bool prefetchDataOnConflict, ConflictCallback conflictCallback, global::System.Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback);
        void ReadBinaryData(ISavedGameMetadata metadata, global::System.Action<SavedGameRequestStatus, byte[]> completedCallback);
        void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI, global::System.Action<SelectUIStatus, ISavedGameMetadata> callback);
        /// <summary>
        /// Writes new bytes and metadata changes for an opened file, and the callback returns the
        /// updated metadata.
        /// </summary>
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, global::System.Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void FetchAllSavedGames(DataSource source, global::System.Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback);
        void Delete(ISavedGameMetadata metadata);
    }
}
