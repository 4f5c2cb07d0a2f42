/// <summary>
/// Context of a video: game scene, buff selection or skin change.
/// </summary>
public enum VideoType
{
    GameScene,
    BuffSelection,
    SkinChange
}
