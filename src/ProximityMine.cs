/*
 * Mine that, once triggered from outside, shakes and spawns a timer effect, then explodes when the
 * shake ends, pushing the shared Ball away and applying its configured effects if the ball is
 * within damageRange. OnExternalTriger arms it and records the start time, Update compares that
 * time with the shaker duration cached in Start, and Explode hands the object back to its
 * GameElement pool. OnEnable clears the armed flag so a reused instance starts idle.
 */
using UnityEngine;

public class ProximityMine : MonoBehaviour, ITriggerable
{
    [Header("Mine")]
    public GameElement gameElement;
    public GameObject rend;
    public SelfShaker shaker;
    public StandardJuice explosionTimer;
    public StandardJuice explosion;
    public float damageRange;
    public float baseForce;

    [Header("Effects")]
    public int darkness;
    public int freeze;
    public int deBounce;
    public int electricity;
    public bool teleport;
    [Header("Cage")]
    public bool cage;
    public bool cageInCenter;
    public int cageBalls;
    public GameElement glass;
    public float cageRadius;
    

    bool triggered;
    float startTime, shakeDuration;
    public void OnExternalTriger(int triggerId = 0)
    {
        triggered = true;
        shaker.Shake();
        startTime = Time.timeSinceLevelLoad;
        StandardJuice juice = explosionTimer.GetPooledInstance<StandardJuice>();
        juice.transform.position = transform.position;
    }

    private void Start()
    {
        shakeDuration = shaker.duration;
    }

    public void OnEnable()
    {
        triggered = false;
    }
    // Update is called once per frame
    void Update ()
    {
		// Explodes 0.03 s after the shaker's duration has passed since triggering; with a duration
		// of 0.5 and a trigger at 10.0, it explodes on the first frame after 10.53.
		if (triggered && Time.timeSinceLevelLoad > startTime + shakeDuration + .03f)
        {
            Explode();
        }
	}

    void Explode()
    {
        StandardJuice juice = explosion.GetPooledInstance<StandardJuice>();
        juice.transform.position = transform.position;

        Vector3 attract = Ball.instance.transform.position - transform.position;

        float mag = attract.magnitude;

        if (Mathf.Abs(mag) < damageRange)
        {
            // Push grows as the ball gets closer: with damageRange 4, distance 1 and baseForce 2
            // the impulse is (4.8 - 1) * 2 = 7.6, along the line from the mine to the ball. The
            // 1.2 factor keeps it positive up to the edge of the range.
            Ball.instance.rb.AddForce(attract.normalized *((damageRange * 1.2f) - mag) * baseForce, ForceMode2D.Impulse);
            Ball.instance.hurtParticles.Play();

            if (darkness > 0)
                Ball.instance.SetDarknessMask(darkness);

            if (freeze > 0)
                Ball.instance.Freeze(freeze);

            if (deBounce > 0)
                Ball.instance.ApplyDebounce(true);

            if (cage)
                CagePlayer();

            if (teleport)
                Ball.instance.TeleportingProjetile();

            ShakeManager.instance.Shake(ShakeOrigin.Mine);
        }
        
        triggered = false;
        gameElement.ReturnToPool();
    }

    void CagePlayer()
    {
        Vector3 target = cageInCenter ? transform.position : Ball.instance.transform.position;
        // Glass pieces are spaced evenly on a circle; with 6 cageBalls they sit 60 degrees apart,
        // and each is rotated by its own angle.
        float angle = (2f * Mathf.PI) / (cageBalls);
        for (int i = 0; i < cageBalls; i++)
        {
            GameElement ge = glass.GetPooledInstance<GameElement>();
            ge.transform.position = new Vector3(target.x + Mathf.Cos(angle * i) * cageRadius, target.y + Mathf.Sin(angle * i) * cageRadius, target.z);
            ge.transform.localEulerAngles = new Vector3(0, 0, angle * Mathf.Rad2Deg * i);
        }
    }

    private void OnDrawGizmos()
    {
        if (gameObject.activeInHierarchy)
        {
            Gizmos.color = Color.blue;
            Gizmos.DrawWireSphere(transform.position, damageRange);
        }
    }
}
