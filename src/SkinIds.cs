/// <summary>
/// Ball, trail and sparks skin IDs, without a color theme.
/// </summary>
[System.Serializable]
public struct SkinIds
{
    public int ballSkinId;
    public int trailSkinId;
    public int sparksSkinId;
}
