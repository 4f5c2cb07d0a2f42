/*
 * Moves an enemy projectile that is pooled and fired by a gun. On hitting the player it spawns a
 * hit explosion and, if explosionForce is positive, pushes the ball away; any other hit spawns a
 * miss explosion. Every collision stops the lifetime coroutine and returns the projectile to its
 * pool. If nothing is hit, SelfDisable returns it after lifeTime seconds.
 */
using UnityEngine;
using System.Collections;

public class EnemyProjectile : PooledObject {

    public int damage;
    public int explosionForce;

    public bool freeze;
    public float freezeTime;
    public float freezeAmount;

    public int darkness;

    public int debounceness;

    public float lifeTime = 5.0f;

    public Coroutine selfDisableCoroutine;
    [HideInInspector]
    public Rigidbody2D rb;
    public StandardJuice explosionPrefab;
    public StandardJuice missedTargetExplosionPrefab;
    public float electricity = -1;
    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
    }
    public IEnumerator SelfDisable()
    {
        yield return new WaitForSeconds(lifeTime);
        if (gameObject.activeInHierarchy)
        {
            StopCoroutine(selfDisableCoroutine);
            ReturnToPool();
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            StandardJuice explosion = explosionPrefab.GetPooledInstance<StandardJuice>();
            explosion.transform.position = col.contacts[0].point;
            // The impulse points from the projectile to the ball. With the projectile at (0,0),
            // the ball at (3,4) and explosionForce 10, the direction is (0.6,0.8) and the impulse
            // is (6,8).
            if (explosionForce > 0)
                Ball.instance.rb.AddForce((Ball.instance.transform.position - transform.position).normalized * explosionForce, ForceMode2D.Impulse);
        }
        else
        {
            StandardJuice explosion = missedTargetExplosionPrefab.GetPooledInstance<StandardJuice>();
            explosion.transform.position = col.contacts[0].point;
        }
        // The coroutine is null if SetSelfDisable was never called, so it is checked before
        // stopping it.
        if (selfDisableCoroutine != null)
            StopCoroutine(selfDisableCoroutine);

        ReturnToPool();

    }

    internal void SetSelfDisable(float projecitleLifeTime)
    {
        // Set before StartCoroutine, since the coroutine reads lifeTime at once for its
        // WaitForSeconds.
        lifeTime = projecitleLifeTime;
        selfDisableCoroutine = StartCoroutine(SelfDisable());
    }
}
