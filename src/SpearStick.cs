/*
 * Slides one spear horizontally after a delay. InitiateThrowMySelf stores the distance and
 * duration, then schedules SpearOn. SpearOn records the start time and x position and turns on the
 * per-frame easing in Update.
 */
using UnityEngine;

	public class SpearStick : MonoBehaviour {
		float startThrowTime;
		float startPosition;
		float span;
		float throwDuration;
		bool spearTriggerOn;

		void Update () {
			if (spearTriggerOn) ThrowSpearMySelf();
		}

		public void ThrowSpearMySelf () {
			Vector3 selfPosition = transform.position;
			selfPosition.x = Easing.ExpoEaseInOut((Time.time - startThrowTime), startPosition, span, throwDuration);
			transform.position = selfPosition;
		}

		public void InitiateThrowMySelf (float _throwDistance, float _throwDuration, float _delay) {
			// A spear placed left of x = 4.5 throws toward negative x, and one at or right of it
			// throws toward positive x.
			if (transform.position.x < 4.5f) span = -_throwDistance;
			else span = _throwDistance;
			throwDuration = _throwDuration;
			// The method is called by its string name, so renaming SpearOn would break this call
			// without any compile error.
			Invoke("SpearOn", _delay);
		}

		void SpearOn () {
			startThrowTime = Time.time;
			startPosition = transform.position.x;
			spearTriggerOn = true;
		}
	}
