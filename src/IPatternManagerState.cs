/// <summary>
/// Contract to initialise, set patterns by experience and hand out the next pattern.
/// </summary>
public interface IPatternManagerState {

    void SetPatternsWhitinExp(float experenience, bool isConsolationPattern);
    void Initialize();
    Pattern GetNextPattern();
}
