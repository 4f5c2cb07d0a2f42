/*
 * Settles a save conflict when handed the metadata of the chosen version.
 */
namespace GooglePlayGames.BasicApi.SavedGame {
    public interface IConflictResolver {
        void ChooseMetadata(ISavedGameMetadata chosenMetadata);
    }
}
