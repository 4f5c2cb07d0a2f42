/// <summary>
/// Three enums for checkpoint, buff and in-game reward kinds, each numbered from 0.
/// </summary>
public enum CheckpointType {
    Checkkpoint,
    Reward
}

public enum BuffType {
    RandomItem,
    BottomBar,
    Coin,
    FreeHeight,
    Ticket,
    Item,
}

public enum InGameRewardsType {
    SpecialItem,
    UnlockSkin,
    Heart,
    Tickets,
    Coins,
    EarlyCheckpoint
}
