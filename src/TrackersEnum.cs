/// <summary>
/// Tracker kinds; the names match PrefabEnum members, but the numbers do not.
/// </summary>
public enum TrackersEnum
{
    trackerCage
    , trackerDarkness
    , trackerDebounce 
    , trackerProjectile 
    , trackerTeleporting 
    , trackerFreeze
}
