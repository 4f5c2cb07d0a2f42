/*
 * On spawn, slightly randomises pitch and sets volume from ball speed: a speed of 6 gives 0.4,
 * clamped up to 0.5.
 */
using UnityEngine;

public class BrokenGlassSound : MonoBehaviour {
	public AudioSource source;

	void Awake ()
	{
		source.pitch = Random.Range (0.9f, 1.1f);
		float vol = Ball.ballVelocityMagnitude / 15f;
		source.volume = Mathf.Clamp (vol, 0.5f, 1f);
	}

	
}
