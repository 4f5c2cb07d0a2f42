/// <summary>
/// Trail coloring, either one solid color or fading.
/// </summary>
public enum TrailColorMode
{
    Solid,
    Fading
}
