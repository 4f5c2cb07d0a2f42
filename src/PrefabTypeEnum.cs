/// <summary>
/// Broad prefab groups; Mines, Trackers and Spears parallel the category enums of the same names.
/// </summary>
public enum PrefabTypeEnum
{
    Obstacles,
    PowerUps,
    Guns,
    Mills,
    Spears,
    Glass,
    Rewards,
    Gates,
    Specials,
    BlackHoles,
    Hinges,
    Mines,
    Trackers
}
