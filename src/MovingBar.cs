/*
 * Oscillates the object around its starting local position along x, y or both. It uses one sine of
 * Time.time·speed plus a random phase, so with both axes on it moves diagonally. With span 2, the
 * x position swings between initialX − 2 and initialX + 2, and one full swing takes 2π/speed
 * seconds.
 */
using UnityEngine;

public class MovingBar : MonoBehaviour {

    public float span;
    public float speed;
    private float phase;

    public bool yMovement;
    private float initialX;
    private float initialY;


    public bool xMovement = true;
    void Start()
    {
        initialX = transform.localPosition.x;
        initialY = transform.localPosition.y;
        // Both arguments are ints, so this is an integer from 0 to 89, used as radians inside Sin.
        phase = Random.Range(0, 90);
    }

    void FixedUpdate()
    {
        Move();
    }
    void Move()
    {
        Vector3 pos = transform.localPosition;
        if (xMovement)
        {
            pos.x = initialX + Mathf.Sin(Time.time * speed + phase) * span;
        }
        if (yMovement)
        {
            pos.y = initialY + Mathf.Sin(Time.time * speed + phase) * span;
        }
        transform.localPosition = pos;
    }
}
