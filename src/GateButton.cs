/*
 * Lights up and plays a sound when the player touches it, and latches ButtonOn to true for Gate to
 * read. No code shown here turns it off again.
 */
using UnityEngine;

public class GateButton : MonoBehaviour {

    public bool ButtonOn;

    public SpriteRenderer sprite;

    public AudioSource aSource;

    public Color colorOn;


	void Start () 
    {
        sprite = gameObject.GetComponent<SpriteRenderer>();
        ButtonOn = false;
        // Set in Start, so any colour set in the inspector is replaced by this one.
        colorOn = new Color(1, 0.65f, 1);
	}

    void OnCollisionEnter2D(Collision2D target)
    {
        if (target.gameObject.tag == "Player")
        {
            aSource.Play();
            sprite.color = colorOn;
            ButtonOn = true;

        }
    }
}
