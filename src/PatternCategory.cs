/// <summary>
/// Families of level patterns, from coins and platforms to guns, mills, power-ups, mines and
/// trackers.
/// </summary>
public enum PatternCategory
{
    Coins,
    StaticPlataforms,
    DynamicPlataforms,
    StaticGuns,
    NonCenteredGuns,
    CenteredGuns,
    Glass,
    BlackHoles,
    NonCenteredMills,
    CenteredMills,
    Gates,
    Spears,
    PowerUps,
    Mines,
    Trackers
}
