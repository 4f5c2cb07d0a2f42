/*
 * Holds the parts of a power-up pickup: animator, collider, faders, type and audio. It draws a
 * green band in the editor showing its range, and plays its sound only when an AudioSource is
 * assigned.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour 
{
	public Animator anim;

    public Collider2D col;

    public ColliderType colType;
    public enum ColliderType { Circle, Square}

    public PowerUpType powerUpType;


	public Fader iconFader;
	public Fader squareFader;

	private const float distanceByTime = 0.8f * 4;
	public AudioSource src;


    void Start () 
	{
		col = GetComponent<Collider2D>();
		anim = GetComponent<Animator>();
	}

    public float range = 1;
    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        // The band is 9 units wide centred on x = 4.5 and covers from the power-up's y up to y +
        // range. For range 1, its centre sits at y + 0.5.
        Gizmos.DrawWireCube(new Vector3(4.5f, transform.position.y + range / 2), new Vector3(9, range, 1));
        Gizmos.color = new Color(Gizmos.color.r, Gizmos.color.g, Gizmos.color.b, 0.23f);
        Gizmos.DrawCube(new Vector3(4.5f, transform.position.y + range / 2), new Vector3(9, range, 1));

    }
    public void PlaySound()
    {
        if (src != null)
            src.Play();
       
    }
}
