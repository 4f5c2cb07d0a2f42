/// <summary>
/// Pairs a free-slot flag with a slot id; the defaults are false and 0.
/// </summary>
public struct FreeSlotResult {
    public int freeSlotId;
    public bool freeSlot;
}
