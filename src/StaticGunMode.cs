/// <summary>
/// Sets whether a static gun fires enemy projectiles or cage projectiles.
/// </summary>
public enum StaticGunMode
{
    EnemyProjectile,
    CageProjectile,
}
