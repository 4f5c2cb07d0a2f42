/*
 * Moves a pooled missile along an eased curve from its launch point to its parent's origin, then
 * blows it up there. Launch records the start point, duration and start time. Update eases the
 * local x and y toward zero until launchDuration has passed, then calls Hit. Hit hides the sprite,
 * attaches an explosion effect, and pushes the ball away from the parent if it is within expRange.
 * OnEnable resets the hit flag, sprite and trail so a reused pooled missile starts clean.
 */
using UnityEngine;

	public class GuidedMissile : PooledObject {
		public SpriteRenderer rend;
		public StandardJuice missileExplosion;
		public float launchDuration;
		public TrailRenderer trail;
		float launchStart;
		bool hit;
		Vector2 launchPos;
		[Header("Effects")]
	
		public int darkness;
		public int freeze;
		public bool deBounce;
		public bool cage;
		public bool teleport;
		public bool gravityShift;

		public float expRange = 2.5f;
		public float expForce = 10f;
		void OnEnable () {
			hit = false;
			rend.enabled = true;
			trail.time = 1f;
		}

		void Update () {
			if (!hit) {
				float elapsedTime = Time.timeSinceLevelLoad - launchStart;
				if (elapsedTime > launchDuration) Hit();
				else {
					Vector3 newPos = transform.localPosition;
					// Passes launchPos as the start and its negation as the change, so the local
					// position ends at zero, the parent's origin. The x and y axes use different
					// easing curves, which bends the path.
					newPos.x = Easing.QuintEaseIn(elapsedTime, launchPos.x, -launchPos.x, launchDuration);
					newPos.y = Easing.ExpoEaseIn(elapsedTime, launchPos.y, -launchPos.y, launchDuration);
					transform.localPosition = newPos;
				}
			}
		}

		void Hit () {
			hit = true;
			rend.enabled = false;
			StandardJuice mExp = missileExplosion.GetPooledInstance<StandardJuice>();
			Transform mExpT = mExp.transform;
			mExpT.parent = transform;
			mExpT.localPosition = Vector3.zero;
			Transform bTr = Ball.instance.gameObject.transform;
			Transform mTtr = transform.parent;

			// The blast is measured from the parent's position, not the missile's, which matches
			// where the flight path ends.
			Vector3 dir = bTr.position - mTtr.position;
			if (Mathf.Abs(dir.magnitude) < expRange) {
				// The impulse falls off linearly with distance. With expRange 2.5 and expForce 10,
				// a ball 1 unit away gets an impulse of 10 × 1.5 = 15 along the line pointing away
				// from the parent.
				Ball.instance.rb.AddForce(dir.normalized*expForce*(expRange - dir.magnitude), ForceMode2D.Impulse);
				ShakeManager.instance.Shake(ShakeOrigin.GuidedMissile);
			}
			// Setting the trail time to zero clears the trail at once. OnEnable restores it to 1
			// on reuse.
			trail.time = 0;
		}

		internal void Launch (float time, Vector2 launchPos) {
			this.launchPos = launchPos;
			launchDuration = time;
			launchStart = Time.timeSinceLevelLoad;
			hit = false;
		}
	}
