/*
 * Keeps a preview ball bouncing by applying random upward impulses at random intervals from Start
 * onward, and places a pooled spark effect at the first contact point of every collision.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkinDisplayDummy : MonoBehaviour
{

    public SpriteRenderer spriteRend;
    public TrailRenderer trailRend;
    public Rigidbody2D rb;
    public float force;

    public BallSkin defaultBallSkin;
    public TrailSkin defaultTrailSkin;
    public SparksSkin defaultSParksSkin;


    public StandardJuice sparksPrefab;
    public Color sparksColor;

    public ParticleSystem ballPSystem1;
    public ParticleSystem ballPSystem2;
    public ParticleSystem trailPSystem1;
    public ParticleSystem trialPSystem2;
    public ParticleSystem sparksPSystem1;
    public ParticleSystem sparksPSystem2;

    public float jumpTime = 1.1f;

    // Use this for initialization
    void Start()
    {
        Physics2D.gravity = new Vector2(0, -9.81f);
        StartCoroutine(RandomJump());
    }

    IEnumerator RandomJump()
    {
        while (true)
        {
            // The horizontal push lies within plus or minus force; the vertical push stays between
            // 0.35 and 1.3 times force.
            rb.AddForce(new Vector2(Random.Range(-force, force), Random.Range(force * 0.35f, force * 1.3f)), ForceMode2D.Impulse);
            // With the default jumpTime of 1.1, each pause falls between 0.6 and 1.6 seconds.
            yield return new WaitForSeconds(Random.Range(jumpTime - 0.5f, jumpTime + 0.5f));
        }
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        StandardJuice sparks = sparksPrefab.GetPooledInstance<StandardJuice>();
        sparks.transform.position = col.contacts[0].point;
        sparks.transform.rotation = Quaternion.Euler(0, 0, Random.Range(0, 360));
    }
}
