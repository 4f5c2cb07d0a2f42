/// <summary>
/// Spear kinds; the names match PrefabEnum members, but the numbers do not.
/// </summary>
public enum SpearsEnum
{
    spear_l
    , spear_r 
    , glassSpear
}
