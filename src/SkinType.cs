/// <summary>
/// The three skin slots: ball, trail and sparks.
/// </summary>
public enum SkinType
{
    Ball,
    Trail,
    Sparks
}
