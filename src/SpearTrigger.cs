/*
 * Fires the parent SpearBlock the first time a collider tagged "Player" enters. The triggerUsed
 * flag stops any later entries from setting it off again.
 */
using UnityEngine;

	public class SpearTrigger : MonoBehaviour {
		SpearBlock spear;
		bool triggerUsed;

		void Start () {
			spear = gameObject.GetComponentInParent<SpearBlock>();
		}
		
		void OnTriggerEnter2D (Collider2D target) {
			if (target.gameObject.tag == "Player" && !triggerUsed) {
				spear.BallEntersTrigger();
				triggerUsed = true;
			} 
		}
	}
