/// <summary>
/// Two item kinds: Single is 0 and Double is 1.
/// </summary>
public enum ItemType {
    Single,
    Double,
}
