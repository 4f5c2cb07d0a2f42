using UnityEngine;

// shakes the main camera; each ShakeOrigin has its own strength and duration
public class ShakeManager : MonoBehaviour
{
    public static ShakeManager instance;

    public Shaker shakerPrefab;
    public float maxDeviation = 0.5f;

    [Header("Per origin, indexed by (int)ShakeOrigin")]
    // Default, GunProjectile, LaserShot, LaserHit, BottomBar, Glass, GuidedMissile, Mine, DamageBoss, DeadPlayer
    public float[] strengths = { 0.1f, 0.15f, 0.1f, 0.2f, 0.1f, 0.15f, 0.25f, 0.3f, 0.25f, 0.4f };
    public float[] durations = { 0.2f, 0.2f, 0.2f, 0.3f, 0.2f, 0.2f, 0.35f, 0.4f, 0.3f, 0.5f };

    public float referenceImpact = 10f; // impact magnitude that shakes with the origin's own strength

    void Awake()
    {
        instance = this;
    }

    public void Shake(ShakeOrigin origin)
    {
        StartShake(strengths[(int)origin], durations[(int)origin]);
    }

    // stronger impacts shake more: an impact of referenceImpact gives the origin's strength
    public void Shake(float magnitude, ShakeOrigin origin)
    {
        StartShake(strengths[(int)origin] * magnitude / referenceImpact, durations[(int)origin]);
    }

    void StartShake(float strength, float duration)
    {
        Shaker shaker = shakerPrefab.GetPooledInstance<Shaker>();
        shaker.mainCamera = Camera.main;
        shaker.maxDeviation = maxDeviation;
        shaker.shake = strength;
        shaker.duration = duration;
    }
}
