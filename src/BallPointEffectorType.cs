/// <summary>
/// Two effector kinds: forceField is 0 and coinPicker is 1.
/// </summary>
public enum BallPointEffectorType {
    forceField,
    coinPicker
}
