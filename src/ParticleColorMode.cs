/// <summary>
/// Sets how particles are colored, either Solid or Double.
/// </summary>
public enum ParticleColorMode
{
    Solid,
    Double
}
