/*
 * Pooled object that returns itself to its pool after returnToPoolTime seconds. The deadline is
 * set again on each enable, so every reuse gets a full timer.
 */
using UnityEngine;

	public class SelfReturnToPool : PooledObject {
		public float returnToPoolTime;

		private float returnTime;

		public void OnEnable () {
			returnTime = Time.timeSinceLevelLoad + returnToPoolTime;
		}

		public void Update () {
			if (Time.timeSinceLevelLoad > returnTime) ReturnToPool();
		}
	}
