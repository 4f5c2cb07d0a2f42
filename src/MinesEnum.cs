/// <summary>
/// Proximity mine kinds; the names match PrefabEnum members, but their numbers differ.
/// </summary>
public enum MinesEnum
{
    proxCageMine,
    proxDarknessMine,
    proxDebounceMine,
    proxFreezMine,
    proxMine, 
    proxTeleportingMine,
}
