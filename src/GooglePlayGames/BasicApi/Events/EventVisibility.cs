/*
 * Marks whether an event is hidden from or revealed to the player; numbered from 1.
 */
namespace GooglePlayGames.BasicApi.Events {
    public enum EventVisibility {
        Hidden = 1,
        Revealed = 2,
    }
}
