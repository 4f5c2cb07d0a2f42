/*
 * Trigger on a spike projectile that grabs whatever enters it. It removes player control, zeroes
 * its velocity and pins it to the trigger with a FixedJoint2D that breaks at the spike's
 * grabBallBreakForce. After contactTime it restores control and deactivates the trigger.
 */
using UnityEngine;
using System.Collections;

public class SpikePrjectileBallTrigger : MonoBehaviour {

    public SpikeProjectile spike;

    public FixedJoint2D grabBallJoint;

    public void OnTriggerEnter2D(Collider2D collision)
    {
        // The entering object must carry a BallInput with its gm set, and it must have an attached
        // Rigidbody2D.
        spike.ballInput = collision.gameObject.GetComponent<BallInput>();
        spike.ballInput.gm.playerHascontrol = false;
        spike.capturedBall = true;

        collision.attachedRigidbody.velocity = new Vector3(0, 0, 0);

        // The joint is added once and then only re-enabled, so repeated grabs reuse one component.
        if (grabBallJoint == null)
        {
            grabBallJoint = gameObject.AddComponent<FixedJoint2D>();
        }
        else
        {
            grabBallJoint.enabled = true;
        }
        grabBallJoint.connectedBody = collision.attachedRigidbody;
        grabBallJoint.breakForce = spike.grabBallBreakForce;
        StartCoroutine(ReleaseBall(spike.contactTime));
    }

    IEnumerator ReleaseBall(float noContactTime)
    {
        yield return new WaitForSeconds(noContactTime);
        spike.ballInput.gm.playerHascontrol = true;
        gameObject.SetActive(false);
    }
}
