/*
 * A gun that fires cage projectiles that know it, so a cage that traps the ball can tell it; after
 * a catch it holds its fire for hitCooldown seconds on top of its firing rate.
 */
using UnityEngine;

public class CageGun : Gun
{
    public float hitCooldown = 2f;

    public override void LaunchProjecile()
    {
        if (gunMode != GunMode.Cage)
        {
            base.LaunchProjecile();
            return;
        }

        CageProjectile projectile = cageProjectilePrefab.GetPooledInstance<CageProjectile>();
        projectile.parentGun = this;
        projectile.lifeTime = projecitleLifeTime;
        projectile.SetSelfDisable(projecitleLifeTime);
        projectile.transform.position = transform.position + (ballTarget.position - transform.position).normalized * distanceToInstantiate;
        Rigidbody2D projectileRb = projectile.gameObject.GetComponent<Rigidbody2D>();

        projectileRb.AddForce(new Vector2(ballTarget.position.x - transform.position.x, ballTarget.position.y - transform.position.y).normalized * projectileForce, ForceMode2D.Impulse);
    }

    public void BallHitted()
    {
        lastShotTime = Time.timeSinceLevelLoad + hitCooldown;
    }
}
