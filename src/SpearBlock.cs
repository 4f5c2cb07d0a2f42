/*
 * Runs a spear trap once the ball enters its trigger. It lights the first LED, sounds the alarm,
 * and tells every stick to throw, staggering each by its index.
 */
using UnityEngine;

	public class SpearBlock : MonoBehaviour {
		public SpearStick[] spearSticks;
		public GameObject[] leds;
		SpearTrigger spearTrigger;
		public AudioSource alarmAudioSource;
		public AudioSource spearSound;

		public float spearThrowRate;
		public float span;
		public float throwDuration;
		public void BallEntersTrigger () {
			leds[0].SetActive(true);
			alarmAudioSource.Play();
			for (int i = 0; i < spearSticks.Length; i++) {

				// Each stick's delay is i × spearThrowRate. With a rate of 0.2 and three sticks,
				// they start at 0, 0.2 and 0.4 seconds.
				spearSticks[i].InitiateThrowMySelf(span, throwDuration, i*spearThrowRate);
				spearSound.Play();
				
				
			}
		}
	}
