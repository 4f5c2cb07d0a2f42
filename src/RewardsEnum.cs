/// <summary>
/// Reward pickups; the names match PrefabEnum, where starGenerator sits much later in the list.
/// </summary>
public enum RewardsEnum
{
    coin
    , heart
    , ticket
    , starGenerator
}
