/// <summary>
/// Sources that can trigger a screen shake, from projectiles and hits to player death.
/// </summary>
public enum ShakeOrigin
{
    Default,
    GunProjectile,
    LaserShot,
    LaserHit,
    BottomBar,
    Glass,
    GuidedMissile,
    Mine,
    DamageBoss,
    DeadPlayer
}
