/*
 * Read-only view of a cloud-save file: its name, description, cover image, play time and last
 * change.
 */
using System;

namespace GooglePlayGames.BasicApi.SavedGame {
    public interface ISavedGameMetadata {
        bool IsOpen { get; }
        string Filename { get; }
        string Description { get; }
        string CoverImageURL { get; }
        TimeSpan TotalTimePlayed { get; }
        DateTime LastModifiedTimestamp { get; }
    }
}
