/*
 * Flies until it touches a non-player collider, then stops and becomes kinematic so it sticks
 * there. If it is carrying a captured ball, it gives control back at once, turns off the trigger's
 * grab joint to free the ball, and deactivates itself after noContactTime.
 */
using UnityEngine;
using System.Collections;

public class SpikeProjectile : MonoBehaviour
{
	Rigidbody2D rb;

    public bool capturedBall;

    public BallInput ballInput;

    public float noContactTime;

    public float contactTime;

    public float grabBallBreakForce;

    public SpikePrjectileBallTrigger ballTrigger;


	public void OnTriggerEnter2D(Collider2D collision)
	{
		// The Rigidbody2D is looked up lazily the first time a trigger is entered.
		if(!rb)
		{
			rb = GetComponent<Rigidbody2D>();
		}
        if (collision.gameObject.tag != "Player")
		{
            rb.velocity = new Vector3(0, 0, 0);
            rb.isKinematic = true;
            // capturedBall and ballInput are set by SpikePrjectileBallTrigger when it grabs the
            // ball.
            if (capturedBall)
            {
                StartCoroutine(ReleaseBall(noContactTime));
                ballInput.gm.playerHascontrol = true;
                ballTrigger.grabBallJoint.enabled = false;
            }                          
        }        
    }
    IEnumerator ReleaseBall(float noContactTime)
    {     
        yield return new WaitForSeconds(noContactTime);
        ballInput.gm.playerHascontrol = true;
        gameObject.SetActive(false);
    }

}
