/*
 * Turns to face the ball and fires at it while the ball is within triggerRadius, at most once per
 * firingRate seconds. Each shot spawns a muzzle effect and a pooled projectile: an EnemyProjectile
 * or a CageProjectile, chosen by gunMode. Both kinds are placed distanceToInstantiate along the
 * aim line, get their lifetime timer started, and are pushed toward the ball with one impulse.
 */
using UnityEngine;

public class Gun : MonoBehaviour {
    protected GameManager gm;

    public GunMode gunMode;

    public float triggerRadius;

    [HideInInspector]
    public Transform ballTarget;

    public EnemyProjectile projectilePrefab;

    public CageProjectile cageProjectilePrefab;

    public float projectileForce;

    public float distanceToInstantiate;

    public int numberOfShots;

    public float firingRate;

    private float rot_z;

    public JuiceDB juiceManager;
    public StandardJuice firePrefab;

    private bool playerWithinReach;

    protected float lastShotTime;

    public float projecitleLifeTime = 4.1f;
    void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(transform.position, triggerRadius);
    }


    public enum GunMode { EnemyProjectile, Cage }
    /// <summary>
    /// Start and OnEnable both resolve the target and reset the timer, so a pooled or re-enabled
    /// gun can fire again as soon as timeSinceLevelLoad passes firingRate.
    /// </summary>
    public void Start()
    {
        if (ballTarget == null)
        {
            ballTarget = Ball.instance.gameObject.transform;
        }
        lastShotTime = 0;
    }
    public void OnEnable()
    {
        if (ballTarget == null)
        {
            ballTarget = Ball.instance.gameObject.transform;
        }
        lastShotTime = 0;
    }

    public virtual void Update()
    {
        if (GameManager.instance.isPlayerAlive)
        {
            FollowBall();
        }
        // The range check and firing run even when the player is dead; only the aiming is skipped.
        CheckPlayerPosition();

        if (playerWithinReach && Time.timeSinceLevelLoad > lastShotTime + firingRate)
        //si es mayor al tiempo previo + firingRate le volvemos a dar lo que va a hacer en la funcion void Fire();
        {
            Fire();
            lastShotTime = Time.timeSinceLevelLoad;
        }
    }

    private void CheckPlayerPosition()
    {
        // Strict less-than on the full 3D distance, so a ball exactly at triggerRadius is out of
        // reach.
        playerWithinReach = (ballTarget.position - transform.position).magnitude < triggerRadius;
    }

    private void FollowBall()
    {
        Vector3 dir = ballTarget.position - transform.position;
        dir.Normalize();
        rot_z = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        // The −90 turns the gun's local up axis toward the ball. A ball straight to the right
        // gives atan2 = 0 and a rotation of −90°, which points up along +x.
        transform.rotation = Quaternion.Euler(0f, 0f, rot_z - 90);
    }

    public virtual void Fire()
    {
        FireJuice();
        LaunchProjecile();
    }

    public virtual void LaunchProjecile()
    {
        if (gunMode == GunMode.EnemyProjectile)
        {
            EnemyProjectile projectile = projectilePrefab.GetPooledInstance<EnemyProjectile>();
            // SetSelfDisable also sets lifeTime, so the value is the same either way.
            projectile.lifeTime = projecitleLifeTime;
            projectile.SetSelfDisable(projecitleLifeTime);
            projectile.transform.position = transform.position + (ballTarget.position - transform.position).normalized* (distanceToInstantiate);
            Rigidbody2D projectileRb = projectile.gameObject.GetComponent<Rigidbody2D>();


            // The impulse is normalized, so its size is always projectileForce whatever the
            // distance.
            projectileRb.AddForce(new Vector2(ballTarget.position.x - transform.position.x, ballTarget.position.y - transform.position.y).normalized * projectileForce, ForceMode2D.Impulse);

        }
        else
        {
            CageProjectile projectile = cageProjectilePrefab.GetPooledInstance<CageProjectile>();
            projectile.lifeTime = projecitleLifeTime;
            projectile.SetSelfDisable(projecitleLifeTime);
            projectile.transform.position = transform.position + (ballTarget.position - transform.position).normalized * (distanceToInstantiate);
            Rigidbody2D projectileRb = projectile.gameObject.GetComponent<Rigidbody2D>();


            projectileRb.AddForce(new Vector2(ballTarget.position.x - transform.position.x, ballTarget.position.y - transform.position.y).normalized * projectileForce, ForceMode2D.Impulse);
        }
    }

    private void FireJuice()
    {
        StandardJuice fire = firePrefab.GetPooledInstance<StandardJuice>();
        fire.transform.position = transform.position +  (ballTarget.position - transform.position).normalized * distanceToInstantiate;
    }
}
