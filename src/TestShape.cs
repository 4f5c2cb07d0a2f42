/// <summary>
/// Test shape choice, either circle or square.
/// </summary>
public enum TestShape
{
    Circle,
    Square
}
