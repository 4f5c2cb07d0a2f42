/// <summary>
/// Outcome of a rewarded video: finished, skipped or failed.
/// </summary>
public enum VideoStatus
{
    Finished,
    Skipped,
    Failed
}
