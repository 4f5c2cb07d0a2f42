/*
 * Handler for a turn-based match, with a flag saying whether to launch it automatically.
 */
namespace GooglePlayGames.BasicApi.Multiplayer {
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
