/// <summary>
/// Checkpoint and reward-spawner specials; the names match PrefabEnum, but the numbers do not.
/// </summary>
public enum SpecialsEnum
{
    checkpoint
    , rewardCheckpoint
    , rewardSpawner
}
