/// <summary>
/// Reward type paired with a float probability, marked serializable for Unity.
/// </summary>
[System.Serializable]
public struct RewardProbPair
{
    public InGameRewardsType type;
    public float prob;
}
