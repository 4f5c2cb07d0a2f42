/// <summary>
/// Record of a watched video, with totals, reward quantity and checkpoint ID.
/// </summary>
[System.Serializable]
public struct VideoWatchedDTO
{    
    public int videoType;
    public int videoStatus;
    public int totalLifes;
    public int totalCoins;
    public int rewardQuantity;
    public int checkpointId;
}
