/// <summary>
/// Six kinds of colourable element, numbered 0 to 5 in order.
/// </summary>
public enum ColorElementType {
    Sprite,
    Image,
    Text,
    CameraBG,
    ParticleSystem,
    Trail
}
