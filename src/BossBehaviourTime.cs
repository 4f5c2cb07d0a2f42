/// <summary>
/// Pairs a time with an integer behaviour code; the constructor sets both.
/// </summary>
public struct BossBehaviourTime {
    public float time;
    public int behaviour;
    public BossBehaviourTime(float time, int behaviour) {
        this.time = time;
        this.behaviour = behaviour;
    }
}
