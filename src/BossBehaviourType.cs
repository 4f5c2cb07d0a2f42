/// <summary>
/// Three boss behaviour phases, numbered 0 to 2 in declared order.
/// </summary>
public enum BossBehaviourType {
    Regular,
    Break,
    Transition
}
