/*
 * Turns an external trigger into a delayed launch: OnExternalTriger starts the shaker and a timer.
 * Once shakeDuration has passed, Update takes an explosion and a projectile from their pools,
 * places both at this position and hides rend. OnEnable shows rend again and clears any pending
 * trigger.
 */
using UnityEngine;

public class TrackerProjectileTrigger : MonoBehaviour, ITriggerable {

    public GameObject rend;
    public SelfShaker shaker;
    public StandardJuice explosion;
    public PooledObject projectile;
    public CircleCollider2D triggCol;

    bool triggered;
    float startTime;
    float shakeDuration;

    public void OnExternalTriger(int triggerId = 0) {
        triggered = true;
        shaker.Shake();
        startTime = Time.timeSinceLevelLoad;

    }

    private void Start() {
        shakeDuration = shaker.duration;
    }

    private void OnDrawGizmos() {
        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(transform.position, triggCol.radius * triggCol.gameObject.transform.localScale.x);
    }

    private void OnEnable() {
        rend.SetActive(true);
        triggered = false;
    }

    void Update () {
		// triggered is cleared first, so each trigger launches only once; a second trigger during
		// the shake restarts the timer.
		if(triggered && Time.timeSinceLevelLoad > startTime + shakeDuration) {
            triggered = false;
            StandardJuice juice = explosion.GetPooledInstance<StandardJuice>();
            juice.transform.position = transform.position;
            PooledObject projectileInstance = projectile.GetPooledInstance<PooledObject>();
            projectileInstance.transform.position = transform.position;
            rend.SetActive(false);
        }
	}
}
