/*
 * Editor helper that draws only a magenta 15 × 1 wire box at the object's position. It has no
 * runtime behaviour.
 */
using UnityEngine;


	public class RandomPowerUp : MonoBehaviour {
		
		void OnDrawGizmos () {
			Gizmos.color = Color.magenta;
			Gizmos.DrawWireCube(transform.position, new Vector3(15,1));
		}
	}
