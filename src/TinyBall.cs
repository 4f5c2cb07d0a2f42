/*
 * Pooled small ball that goes back to its pool on any collision. It can also be given a timed
 * return through SetSelfDisable and SelfDisable.
 */
using UnityEngine;
using System.Collections;

public class TinyBall : PooledObject {

    public Rigidbody2D rb;
    public Coroutine selfDisableCoroutine;
    public float lifeTime = 5.0f;

    public void OnCollisionEnter2D(Collision2D collision)
    {
       ReturnToPool();
    }

    public IEnumerator SelfDisable()
    {
        yield return new WaitForSeconds(lifeTime);
        // A collision may already have returned it, so it is only returned here if it is still
        // active.
        if (gameObject.activeInHierarchy)
        {
            StopCoroutine(selfDisableCoroutine);
            ReturnToPool();
        }
    }

    internal void SetSelfDisable(float projecitleLifeTime)
    {
        // The wait length comes from the lifeTime field as it stands when the coroutine starts.
        selfDisableCoroutine = StartCoroutine(SelfDisable());
    }
}
