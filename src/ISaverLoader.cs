/// <summary>
/// Save overloads write three data types to a path, and each type is read back by its own Load
/// method.
/// </summary>
public interface ISaverLoader {

    void Save(GameState gameState, string path);
    void Save(PlayerGameData playerGameData, string path);
    void Save(UnlockableData unlockableData, string path);
    GameState LoadGameState(string path);
    UnlockableData LoadUnlockableData(string path);
    PlayerGameData LoadPlayerGameData(string path);
}
