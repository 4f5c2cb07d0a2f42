/*
 * Plain field groups for game-over totals, a single dead-player life, a buff choice and a written
 * checkpoint; they carry data only and have no methods.
 */
#region Game Over
public struct GOverDTO {
    public float finalTime;
    public int finalCoins;
    public int finalHeight;
    public float finalExp;
    public int checkpointCount;
    public int usedLives;
}
#endregion Game Over

#region Dead Player
public struct DeadPlayerDTO {
    public float lifeTime;
    public int lifeCoins;
    public int startingHeight;
    public int endHeight;
    public int deadlyPattern;
    public int patterns;
}
#endregion Dead Player

#region Buff Selection
/// <summary>
/// Stores the chosen buff and the two rejected ones, each as an id and rank pair.
/// </summary>
public struct BuffSelectedDTO {
    public int buffId;
    public int buffRank;
    public int rejectedBuff1Id;
    public int rejectedBuff1Rank;
    public int rejectedBuff2Id;
    public int rejectedBuff2Rank;
}
#endregion Buff Selection

#region Checkpoint Sucessfully Written
public struct CheckpointDTO {
    public int checkpointId;
    public float time;
    public int lifeCoins;
    public int absoluteCoins;
    public int height;
    public float exp;
}
#endregion Checkpoint Sucessfully Written
