/// <summary>
/// Moments in a boss fight that Boss passes to its BossEvent method.
/// </summary>
public enum BossEvents {
    BossCalled,
    IntroEndMinusTwo,
    IntroEndMinusOne,
    IntroEnded,
    RegularEnded,
    BreakEnded,
    BossDamaged
}
