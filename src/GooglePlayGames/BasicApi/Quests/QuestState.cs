/*
 * Quest lifecycle states from upcoming to completed, expired or failed, numbered from 1.
 */
namespace GooglePlayGames.BasicApi.Quests {
    public enum QuestState {
        Upcoming = 1,
        Open = 2,
        Accepted = 3,
        Completed = 4,
        Expired = 5,
        Failed = 6,
    }
}
