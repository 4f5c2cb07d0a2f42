/*
 * A pooled one-shot effect. On enable it shows its sprite or text, plays its sound at a random
 * pitch and starts its particles. Update hides the visuals after rendererTime and returns the
 * object to the pool after returnToPoolTime. Each deadline is set back to float.MaxValue once
 * handled, so it fires once per enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class StandardJuice : PooledObject
{
	bool bRend, bSound, bParticle;

	[Header("Renderer")]
	public SpriteRenderer rend;

	Coroutine selfReturnCoroutine;
	Coroutine rendererCoroutine;

	[Header("Sound")]
	public AudioSource sound;
	[Range(0f, 3f)]
	public float pitchVariation;

	[Header("Particles")]
	public ParticleSystem particleSystem;

	[Header("Canvas")]
	public Text text;

	public float returnToPoolTime = 0.15f;
	public float rendererTime = 0.11f;


	float nextReturn = float.MaxValue;
	float nextRend = float.MaxValue;

	bool rendering = true;

	public void Start()
	{
		bRend = rend;
		bSound = sound;
		bParticle = particleSystem;
	}

	void Update()
	{
		float time = Time.timeSinceLevelLoad;

		if(time > nextReturn)
		{
			ReturnToPool();
			nextReturn = float.MaxValue;
		}

		if(rendering && time > nextRend)
		{
			if(rend)
				rend.enabled = false;
			if(text)
				text.enabled = false;
			
			rendering = false;
			nextRend = float.MaxValue;
		}

	}

	public void OnEnable()
	{
		nextReturn = Time.timeSinceLevelLoad + returnToPoolTime;

		if(rend || text)
		{
			if(rend)
				rend.enabled = true;
			if(text)
				text.enabled = true;
			
			nextRend = Time.timeSinceLevelLoad + rendererTime;
			rendering = true;
		}
		else 
		{
			rendering = false;
		}



		if(sound)
		{
			// Pitch is spread evenly around 1: a variation of 0.2 gives a value between 0.8 and
			// 1.2.
			sound.pitch = Random.Range(1f - pitchVariation, 1f + pitchVariation);
			sound.Play();
		}


		if(particleSystem)
		{
			particleSystem.Play();
		}

	}
}
