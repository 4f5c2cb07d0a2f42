/// <summary>
/// Sets whether a trigger fires once only or every time.
/// </summary>
public enum TriggerMode
{
    OneTimeOnly,
    MultipleTimes,
}
