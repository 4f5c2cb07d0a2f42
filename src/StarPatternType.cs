/// <summary>
/// Shapes a star layout can take, from X and circles to squares and zigzags.
/// </summary>
public enum StarPatternType
{
    X,
    ChevronDown,
    Circle,
    Spiral,
    EmptySquare,
    EmptyDoubleSquare,
    FilledSquare,
    DoubleFilledSquare,
    ZigZag
}
