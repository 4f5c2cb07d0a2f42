/// <summary>
/// Sets whether a pattern instantiator picks patterns by ID or by difficulty.
/// </summary>
public enum PatternInstantiatorType
{
    Id,
    Difficulty
}
