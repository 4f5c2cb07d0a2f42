/*
 * A mace that is released when triggered from outside. Disabling its joint frees the spike ball,
 * and 0.1 seconds later the ball gets a single push toward negative x. The editor gizmo is a wire
 * sphere of drawRadius.
 */
using UnityEngine;
using System.Collections;

	public class SwingingMace : PooledObject, ITriggerable
	{
		public float drawRadius;

		public MaceSpikeBall mace;

		public float force = 25;

		public void OnDrawGizmos()
		{
			Gizmos.color = Color.cyan;
			Gizmos.DrawWireSphere(transform.position, drawRadius);
		}

		public void OnExternalTriger(int triggerId = 0)
		{
			ReleaseSpikeBall();
		}

		public void ReleaseSpikeBall()
		{
			mace.breakableJoint.enabled = false;
			StartCoroutine(Swing());
		}

		IEnumerator Swing()
		{
			yield return new WaitForSeconds(0.1f);
			// ForceMode2D.Force applies this push during one physics step only, so the size of the
			// swing depends on force and on the ball's mass.
			mace.rb.AddForce(new Vector2(-force, 0), ForceMode2D.Force);
		}
	}
