/// <summary>
/// Record of a video skip, with the checkpoint reached, lives and stage time.
/// </summary>
[System.Serializable]
public struct VideoSkippedDTO
{
    public bool skipped;
    public int checkpointReached;
    public int lives;
    public int stageTime;
}
