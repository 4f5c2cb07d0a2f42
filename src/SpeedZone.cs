/*
 * Zone that starts the ball's speed effect when the Player enters, and can align its particles
 * with its own rotation.
 */
using UnityEngine;

public class SpeedZone : MonoBehaviour {

    public ParticleSystem pSystem;
    public SpriteRenderer pointer;

    ParticleSystem.MainModule pSMain;

	// Use this for initialization
	private void Awake() {
        pSMain = pSystem.main;
	}

    private void Start()
    {
        pointer.enabled = false;
    }

    public void SetParticlesStartRotation()
    {
        // The z rotation is negated and converted to radians, the unit that startRotation uses.
        pSMain.startRotation = -transform.localRotation.eulerAngles.z * Mathf.Deg2Rad;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Player")
        {
            Ball.instance.DoSpeedZone();
        }
    }
}
