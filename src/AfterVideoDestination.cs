/// <summary>
/// Three destination values, 0 to 2, for after a video.
/// </summary>
public enum AfterVideoDestination {
    GamePlay,
    ChangeSkin,
    CustomizationMenu,
}
