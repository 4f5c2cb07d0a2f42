/// <summary>
/// Three destinations after changing skin, numbered 0 to 2.
/// </summary>
public enum ChangeSkinDestination {
    GamePlay,
    BuffSelection,
    StartMenu
}
