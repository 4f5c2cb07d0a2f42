/// <summary>
/// X symmetry options: flip, rotate, both, Z rotation, or flip independent.
/// </summary>
public enum XSymmetry
{
    FlipIndependent,
    Flip,
    Rotate,
    RotateAndFlip,
    ZRotate
}
