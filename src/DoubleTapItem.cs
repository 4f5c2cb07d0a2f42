/// <summary>
/// Seven double-tap item kinds, numbered 0 to 6 in declared order.
/// </summary>
public enum DoubleTapItem {
    SlowTime,
    Ghost,
    ForceField,
    CoinPicker,
    BarsByCoins,
    BarsByTime,
    Teleport
}
