/*
 * Drives a pooled projectile that, on hitting the player, either removes the active force field or
 * rings the contact point with glass pieces, and in both cases spawns explosion effects; any other
 * hit spawns a single plain explosion. Every collision ends in ReturnAndStop, which sends the
 * object back to its pool and stops the lifetime timer that SetSelfDisable started. If nothing is
 * hit, SelfDisable returns the object to the pool after lifeTime seconds.
 */
using UnityEngine;
using System.Collections;

public class CageProjectile : PooledObject {


    public TinyBall cageBallsPrefab;
    public float cageRadius = 2;
    public GameElement glass;
    public Coroutine selfDisableCoroutine;
    public StandardJuice glassExplosionPrebaf;
    public StandardJuice explosionPrebaf;
    public CageGun parentGun;
    public int cageBalls = 15;
    public float cageSpawnDelay = 0.1f;
    public float initialDelay = 0.2f;
    public float lifeTime = 5.0f;

    public Rigidbody2D rb;


    public void OnCollisionEnter2D(Collision2D collision)
    {
        // The force field absorbs the hit, so the cage is built only when no field is active. The
        // explosions play in both cases.
        if (collision.gameObject.tag == "Player")
        {
            if (Ball.instance.isForceFieldActive)
            {
                Ball.instance.DestroyForceField();
            }
            else
            {
                CagePlayer(collision.contacts[0].point);
            }
            Explode(collision.contacts[0].point);



        }
        else
            MissedExplode(collision.contacts[0].point);

        ReturnAndStop();
    }

    private void MissedExplode(Vector3 position)
    {
        StandardJuice explosion = explosionPrebaf.GetPooledInstance<StandardJuice>();
        explosion.transform.position = position;
    }
    private void Explode(Vector3 position)
    {
        StandardJuice explosion = explosionPrebaf.GetPooledInstance<StandardJuice>();
        explosion.transform.position = position;
        StandardJuice glassexplosion = glassExplosionPrebaf.GetPooledInstance<StandardJuice>();
        glassexplosion.transform.position = position;
    }
    //Cagamos al jugador con la jaula
    private void CagePlayer(Vector3 position)
    {                                                                                                                                                                     

        // Angle between neighbouring cage pieces. With cageBalls = 15 this is 2π/15 rad (24°);
        // with cageRadius = 2, piece 1 sits at (x + 2·cos24°, y + 2·sin24°) and is turned 24° to
        // follow the ring.
        float angleConstant = (2 * Mathf.PI) / cageBalls;


        for (int i = 0; i < cageBalls; ++i)
        {

            GameElement ball = glass.GetPooledInstance<GameElement>();
            ball.transform.position = new Vector3(position.x + Mathf.Cos(angleConstant * i) * cageRadius, position.y + Mathf.Sin(angleConstant * i) * cageRadius, position.z);
            ball.transform.localEulerAngles = new Vector3(0f, 0f, angleConstant * Mathf.Rad2Deg * i);

        }
        // parentGun may be unassigned, so BallHitted is only called when a gun reference exists.
        if(parentGun )
        {
            parentGun.BallHitted();
        }
        ReturnAndStop();
    }

    void ReturnAndStop()
    {
        // CagePlayer and OnCollisionEnter2D both call this on the same hit; once the object is no
        // longer active and enabled, a repeat call does nothing.
        if (!isActiveAndEnabled)
            return;

        ReturnToPool();
        if (selfDisableCoroutine != null)     
            StopCoroutine(selfDisableCoroutine);
    
    }

    internal void SetSelfDisable(float projecitleLifeTime)
    {
        // lifeTime has to be set before StartCoroutine, because the coroutine reads it as soon as
        // it starts, when it creates its WaitForSeconds.
        lifeTime = projecitleLifeTime;
        selfDisableCoroutine = StartCoroutine(SelfDisable());
    }

    public IEnumerator SelfDisable()
    {
        yield return new WaitForSeconds(lifeTime);
        // The object may already have gone back to the pool through a collision, so it is only
        // returned here if it is still active.
        if (gameObject.activeInHierarchy)
        {
            StopCoroutine(selfDisableCoroutine);
            ReturnToPool();
        }
    }
}
