/*
 * Hides this object's sprite renderer once rendererTime seconds have passed after Start; the
 * object itself stays alive.
 */
using UnityEngine;

public class JuiceSound : MonoBehaviour 
{
	public SpriteRenderer rend;
	public float rendererTime;
	float rendStopTime;
	
	void Start () 
	{
		rend = gameObject.GetComponent<SpriteRenderer>();
		rendStopTime = Time.time + rendererTime;
	}
	
	void Update () 
	{
		if(Time.time >= rendStopTime)
		{
			rend.enabled = false;
		}
	}
}
