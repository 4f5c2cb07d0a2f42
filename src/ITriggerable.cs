/// <summary>
/// Contract for reacting to an external trigger; the id defaults to 0.
/// </summary>
public interface ITriggerable {

    void OnExternalTriger(int triggerId = 0); 
}
