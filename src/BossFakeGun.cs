/*
 * Fires one pooled projectile at the ball's current position, with a pooled fire effect at the
 * same muzzle point, whenever FireProjectile is called; the gun has no timer of its own.
 */
using UnityEngine;

// a boss gun: it fires only when the boss tells it to, aiming at the ball
public class BossFakeGun : MonoBehaviour {

    public EnemyProjectile projectilePrefab;
    public StandardJuice firePrefab;
    public float projectileForce;
    public float distanceToInstantiate;
    public float projecitleLifeTime = 4.1f;

    public void FireProjectile() {
        Vector3 direction = (Ball.instance.transform.position - transform.position).normalized;
        // The muzzle lies distanceToInstantiate along the aim from the gun's center, so with a
        // distance of 1 and the ball straight above, the shot starts one unit higher.
        Vector3 muzzle = transform.position + direction * distanceToInstantiate;

        StandardJuice fire = firePrefab.GetPooledInstance<StandardJuice>();
        fire.transform.position = muzzle;

        EnemyProjectile projectile = projectilePrefab.GetPooledInstance<EnemyProjectile>();
        projectile.lifeTime = projecitleLifeTime;
        projectile.SetSelfDisable(projecitleLifeTime);
        projectile.transform.position = muzzle;
        Rigidbody2D projectileRb = projectile.gameObject.GetComponent<Rigidbody2D>();
        // The impulse gives the full speed at once, and since direction is a unit vector its size
        // is exactly projectileForce.
        projectileRb.AddForce(new Vector2(direction.x, direction.y) * projectileForce, ForceMode2D.Impulse);
    }
}
