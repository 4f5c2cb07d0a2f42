/*
 * The exit of a teleporter. TeleporterSender finds it by its "TeleporterR" tag, plays
 * receiverExplosion here when the ball comes out, and silences em; a reused receiver emits again.
 */
using UnityEngine;

public class TelerporterReceiver : MonoBehaviour
{
    public StandardJuice receiverExplosion;
    public ParticleSystem pSystem;
    public ParticleSystem.EmissionModule em;
    public SpriteRenderer rend;

    public float emissionRate = 30;

    public void Awake()
    {
        em = pSystem.emission;
    }

    public void Start()
    {
        rend.enabled = false;
    }

    private void OnEnable()
    {
        em.rate = emissionRate;
    }
}
