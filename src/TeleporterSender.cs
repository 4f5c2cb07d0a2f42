/*
 * Moves the ball from this sender to the nearest receiver above it once that receiver comes near
 * the camera. On enable, it waits for the end of the frame and then searches for tagged receivers.
 * Update enables teleporting and raises the particle rate once the receiver's height falls below
 * camera y + 7.5. With useDelay, the Teleport coroutine hides and freezes the ball and sets
 * readyToExplode after delayTime; Update then calls Explode, which releases the ball at the
 * receiver with the velocity it had on entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TeleporterSender : MonoBehaviour {
    public bool useDelay;
    public float delayTime;
    public TelerporterReceiver teleporterReceiver;
    WaitForSeconds wait;
    float receriverHeight;
    bool teleportationEnabled;
    public GameObject activeMask;

    [Header("Particle System")]
    public StandardJuice entranceExplosion;
    public ParticleSystem pSystem;
    ParticleSystem.EmissionModule em;
    public SpriteRenderer rend;

    public float offStateRate = 30;
    public float onStateRate = 90;
    bool readyToExplode = false;
    Vector2 ballRbVelocity;

    public void Awake () {
        em = pSystem.emission;
    }
	
	public void Start () {
        rend.enabled = false;
        // Created once here and reused by every Teleport coroutine, so changes to delayTime after
        // Start have no effect.
        wait = new WaitForSeconds(delayTime);
            }

    private void OnEnable() {
        teleportationEnabled = false;
        em.rate = offStateRate;
        StartCoroutine(CallFindReceiver());
    }

    IEnumerator CallFindReceiver() {
        // Waiting for the end of the frame lets receivers enabled in the same frame become active,
        // so the tag search can find them.
        yield return new WaitForEndOfFrame();
        teleporterReceiver = FindReceiver();
    }

    /// <summary>
    /// Picks the lowest receiver strictly above this sender: at y 10, with receivers at 5, 14 and
    /// 20, it picks 14. If none is above, index 0 is used.
    /// </summary>
    TelerporterReceiver FindReceiver() {
        GameObject[] receivers = GameObject.FindGameObjectsWithTag("TeleporterR");

        int indexOfClosestReceiver = 0;
        float lowestHeight = float.MaxValue;
        for (var i = 0; i < receivers.Length; i++) {
            float height = receivers[i].transform.position.y;
            if (height > transform.position.y && height < lowestHeight) {
                indexOfClosestReceiver = i;
                lowestHeight = height;
            }
        }
        receriverHeight = receivers[indexOfClosestReceiver].transform.position.y;
        return receivers[indexOfClosestReceiver].GetComponent<TelerporterReceiver>();
    }

    /// <summary>
    /// Reacts to any collider in the trigger, but the object moved is always Ball.instance.
    /// </summary>
    public void OnTriggerStay2D(Collider2D collision) {
        if (teleportationEnabled) {
            TeleportBall();
            StandardJuice explosion = entranceExplosion.GetPooledInstance<StandardJuice>();
            explosion.transform.position = transform.position;
            em.rate = 0f;
        }
    }

    void TeleportBall() {
        Ball ball =Ball.instance;
        if (useDelay) {
            if (ball) {
                StartCoroutine(Teleport(ball));
            }
        } else {
            ball.transform.position = teleporterReceiver.transform.position;
        }
    }

    IEnumerator Teleport(Ball ball) {
        // Kinematic mode and the disabled collider keep physics from moving the ball during the
        // wait; the velocity is saved so Explode can restore it.
        ball.transform.position = transform.position;
        ball.rend.enabled = false;
        ball.circleCol.enabled = false;
        ballRbVelocity.x = ball.rb.velocity.x;
        ballRbVelocity.y = ball.rb.velocity.y;
        ball.rb.isKinematic = true;
        yield return wait;
        // Only sets a flag; Update carries out the exit on its next frame.
        readyToExplode = true;
    }

    void Explode(Ball ball) {
        StandardJuice explosion = teleporterReceiver.receiverExplosion.GetPooledInstance<StandardJuice>();
        explosion.transform.position = teleporterReceiver.transform.position;
        teleporterReceiver.em.rate = 0f;
        ball.transform.position = teleporterReceiver.transform.position;
        ball.rend.enabled = true;
        ball.circleCol.enabled = true;
        ball.rb.isKinematic = false;
            ball.rb.velocity = ballRbVelocity;
    }

    public void Update() {
        if (!teleportationEnabled && teleporterReceiver) {
            if (receriverHeight < Camera.main.transform.position.y + 7.5f) {
                teleportationEnabled = true;
                em.rate = onStateRate;
            }
        }
        if (readyToExplode) {
            Explode(Ball.instance);
            readyToExplode = false;
        }
    }
}
