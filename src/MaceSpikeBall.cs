/*
 * Spreads numberOfSpikes pooled spike projectiles evenly around a circle of the given radius each
 * time the object is enabled. Each spike is turned to point outward and parented to this object so
 * it moves with the mace.
 */
using UnityEngine;

public class MaceSpikeBall : MonoBehaviour 
{

    public EnemyProjectile prefab;
    public  int numberOfSpikes;
    public float radius;
    public Rigidbody2D rb;
    public FixedJoint2D breakableJoint;

    private void OnEnable()
    {


        float angleConstant = (2 * Mathf.PI) / numberOfSpikes;

        // With numberOfSpikes = 0 the loop does not run, so the infinite angle is never used.
        for (int i = 0; i < numberOfSpikes; ++i)
        {
            
            EnemyProjectile spike = prefab.GetPooledInstance<EnemyProjectile>();
            spike.transform.position = new Vector3(transform.position.x + Mathf.Cos(angleConstant * i) * radius, transform.position.y + Mathf.Sin(angleConstant * i) * radius, transform.position.z);
			// The −90 turns each spike's local up axis outward. For spike 0 at angle 0 (to the
			// right), a rotation of −90° points up along +x.
			spike.transform.localEulerAngles = new Vector3(0f,0f, angleConstant*Mathf.Rad2Deg *i - 90);
            // This runs on every enable, so each enable takes a fresh set of spikes from the pool.
            spike.transform.parent = transform;
        }
    }

}
