/*
 * Spins the object about z at speed degrees per second in FixedUpdate. On each enable the sign is
 * set from clockWise, and then, if random is on, it is flipped with about even odds.
 */
using UnityEngine;

public class Mill : MonoBehaviour {

    public float speed;
    public bool clockWise;
    public bool random = true;
    private Vector3 vectorZ = new Vector3(0, 0, 1);
	// Use this for initialization

	void OnEnable () 
	{
        // Positive z rotation is counter-clockwise, so a clockwise mill needs a negative speed.
        if (clockWise && speed > 0)
            speed = -speed;

        if (!clockWise && speed < 0)
            speed = -speed;

        if (random && Random.value > 0.5)
        {
            speed = -speed;
        }



	}
	
	void FixedUpdate () 
	{
        transform.Rotate(vectorZ * Time.fixedDeltaTime * speed);
	}
}
