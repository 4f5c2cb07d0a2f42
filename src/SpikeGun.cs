/*
 * Sets out a fan of spikes between minAngle and maxAngle and fires them one at a time when
 * triggered from outside. Start creates the rigidbody array and spawns the spikes. Each spike is
 * placed fireDistance from the gun and rotated to its own angle. Its rigidbody is kept at the
 * matching index, so FireSpike can push spike i along the same angle later. OnExternalTriger
 * starts a coroutine that fires every spike in index order, waiting fireRate seconds between
 * shots.
 */
using UnityEngine;
using System.Collections;

	public class SpikeGun : MonoBehaviour, ITriggerable
	{
		public float minAngle;
		public float maxAngle;
		/// <summary>
		/// At least 2 spikes are needed, because the angle step divides by spikes - 1.
		/// </summary>
		[Range(2, 15)]
		public int spikes;
		public GameObject spikePrefab;
		public float fireRate;
		public float fireDistance;

		private Rigidbody2D[] spikesRB;

		public float force;

		 void Start()
		{
			spikesRB = new Rigidbody2D[spikes];
			InstantiateSpikes();
		}

		void InstantiateSpikes()
		{
			for (int i = 0; i < spikes; i++)
			{
				// Angles are spaced evenly and include both ends. With min 0, max 90 and 4 spikes,
				// the step is 30, giving 0, 30, 60 and 90 degrees.
				float thisAngle = minAngle +  (maxAngle - minAngle) / (spikes - 1)*i;
				GameObject thisSpike = Instantiate(spikePrefab, GetVector3ByRadAngle(thisAngle, fireDistance), Quaternion.AngleAxis(thisAngle, Vector3.forward));
				spikesRB[i] = thisSpike.GetComponent<Rigidbody2D>();
			}
		}

		/// <summary>
		/// Takes an angle in degrees, turns it into radians, and returns the point at that distance
		/// from the gun's current position.
		/// </summary>
		Vector3 GetVector3ByRadAngle(float angle, float distance)
		{
			return new Vector3(transform.position.x + Mathf.Cos(angle*Mathf.Deg2Rad)*distance, transform.position.y + Mathf.Sin(angle*Mathf.Deg2Rad)*distance);
		}

		 void Update()
		{

		}

		/// <summary>
		/// Draws the two angle limits in blue and each spike's direction in cyan, all as 10-unit
		/// lines, using the same spacing formula as the spawning code.
		/// </summary>
		public void OnDrawGizmos()
		{
			Gizmos.color = Color.blue;
			Gizmos.DrawLine(transform.position, new Vector3(transform.position.x+Mathf.Cos(Mathf.Deg2Rad*minAngle)*10, transform.position.y+Mathf.Sin(Mathf.Deg2Rad*minAngle)*10));
			Gizmos.DrawLine(transform.position, new Vector3(transform.position.x+Mathf.Cos(Mathf.Deg2Rad*maxAngle)*10, transform.position.y+Mathf.Sin(Mathf.Deg2Rad*maxAngle)*10));

			Gizmos.color = Color.cyan;
			for (int i = 0; i < spikes; i++)
			{
				float thisAngle = minAngle +  (maxAngle - minAngle) / (spikes - 1)*i;
				Gizmos.DrawLine(transform.position, new Vector3(transform.position.x+Mathf.Cos(Mathf.Deg2Rad*thisAngle)*10, transform.position.y+Mathf.Sin(Mathf.Deg2Rad*thisAngle)*10));
			}
		}

		public void OnExternalTriger(int triggerId = 0)
		{
			// Each call starts a new firing sequence, so several calls would run side by side.
			StartCoroutine(FireSpikesInOrder());
		}

		IEnumerator FireSpikesInOrder()
		{
			for (int i = 0; i < spikes; i++)
			{
				FireSpike(i);

				yield return new WaitForSeconds(fireRate);
			}
		}

		void FireSpike(int i)
		{
			float thisAngle = minAngle +  (maxAngle - minAngle) / (spikes - 1)*i;
			// Taking the point 10 units along the angle, minus the gun's position, and normalizing
			// it gives the unit direction for that angle. The impulse is therefore exactly force
			// along the spike's own angle.
			spikesRB[i].AddForce((GetVector3ByRadAngle(thisAngle, 10) - transform.position).normalized*force, ForceMode2D.Impulse);
		}
	}
