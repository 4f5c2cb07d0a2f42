/// <summary>
/// Six buff kinds, numbered 0 to 5 in declared order.
/// </summary>
public enum BuffProbType {
    Ghost,
    ForceField,
    CoinPicker,
    BarsByCoins,
    BarsByTime,
    FreeCoins
}
