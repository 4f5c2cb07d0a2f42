/// <summary>
/// Power-up effect kinds, kept separate from the prefab names listed in PowerUpsEnum.
/// </summary>
public enum PowerUpType
{
    NoGravity,
    ReverseGravity,
    BigSize,
    SmallSize,
    BottomBar,
    ScoreMultiplier,
    SlowTime,
    PushField,
}
