/// <summary>
/// Ties a skin ID to an index and to its SkinType slot.
/// </summary>
[System.Serializable]
public struct SkinIdIndexType
{
    public int skinId;
    public int index;
    public SkinType type;
}
