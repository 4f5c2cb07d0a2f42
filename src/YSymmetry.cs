/// <summary>
/// Y counterpart of XSymmetry, with the same members in the same order.
/// </summary>
public enum YSymmetry
{
    FlipIndependent,
    Flip,
    Rotate,
    RotateAndFlip,
    ZRotate
}
