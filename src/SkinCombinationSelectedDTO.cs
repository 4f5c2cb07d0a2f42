/// <summary>
/// The chosen ball, trail and sparks skin IDs plus a color theme ID, as one serializable record.
/// </summary>
[System.Serializable]
public struct SkinCombinationSelectedDTO
{
    public int ballSkinId;
    public int trailSkinId;
    public int sparksSkinId;
    public int colorThemeId;
}
