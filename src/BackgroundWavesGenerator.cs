/*
 * Spawns a copy of wavesPrefab at this object's position every wavesRate seconds, then stops
 * spawning and destroys itself once timeToDestroy seconds have passed since Start.
 */
using UnityEngine;

public class BackgroundWavesGenerator : MonoBehaviour
{
	public float wavesRate;
	public GameObject wavesPrefab;
	public float timeToDestroy;
	float timeDestroy;
	void Start ()
	{
		InvokeRepeating ("InstantiateWaves", 0.00001f, wavesRate);
		timeDestroy = Time.time + timeToDestroy;
	}
	
	void Update ()
	{
		if (Time.time >= timeDestroy) {
			CancelInvoke ();
			Destroy (this.gameObject);
		}
	}

	void InstantiateWaves()
	{
		Instantiate (wavesPrefab, transform.position, Quaternion.identity);
	}
}
