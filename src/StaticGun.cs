/*
 * Fires a projectile along its local up axis at a fixed rate, after a random start delay. When
 * enabled, it waits randomStartDelay seconds and then loops forever, waiting firingRate seconds
 * before each shot. The first shot therefore comes randomStartDelay + firingRate seconds after
 * enabling. Each shot plays a sound, places a pooled muzzle effect, and launches one pooled
 * projectile. The projectile type is picked by mode.
 */
using UnityEngine;
using System.Collections;

	public class StaticGun : MonoBehaviour
	{
		public StaticGunMode mode;
		public EnemyProjectile projectilePrefab;
		public CageProjectile cageProjPrefab;
		public float projectileForce;
		public float distanceToInstantiate;
		public float firingRate;
		public AudioSource fireSound;

		public StandardJuice fireJuicePrefab;

		public float randomStartDelay;
		public float projecitleLifeTime = 2;
		public void OnDrawGizmos()
		{
			Gizmos.color = Color.cyan;
			// Editor line showing the firing direction, 16 units along the local up axis.
			Gizmos.DrawLine(transform.position, transform.position + transform.up*16);
		}

		private void OnEnable()
		{
			StartCoroutine(FireAfterRandomDelay());
		}

		IEnumerator FireAfterRandomDelay()
		{
			yield return new WaitForSeconds(randomStartDelay);
			StartCoroutine(FireOnFireRate());
		}

		IEnumerator FireOnFireRate()
		{
			while (true)
			{
				yield return new WaitForSeconds(firingRate);
				Fire();
			}
		}

		public void OnDestroy()
		{
			StopCoroutine(FireOnFireRate());
		}

		void Fire()
		{
			fireSound.Play();
			StandardJuice juice = fireJuicePrefab.GetPooledInstance<StandardJuice>();
			// The muzzle effect and the projectile share one spawn point, distanceToInstantiate
			// units along the local up axis from the gun.
			juice.transform.position =  transform.position + transform.up*distanceToInstantiate;


			if (mode == StaticGunMode.EnemyProjectile)
			{
				EnemyProjectile proj = projectilePrefab.GetPooledInstance<EnemyProjectile>();
				// The lifetime is stored on the projectile and also passed to SetSelfDisable, so
				// the pooled projectile is disabled after that many seconds.
				proj.lifeTime = projecitleLifeTime;
				proj.SetSelfDisable(projecitleLifeTime);
				proj.transform.position = transform.up*distanceToInstantiate + transform.position;
				Rigidbody2D instanceRB = proj.gameObject.GetComponent<Rigidbody2D>();
				// The regular projectile's rigidbody is looked up with GetComponent on every shot.
				// The cage projectile instead exposes its rigidbody directly.
				instanceRB.AddForce(transform.up*projectileForce, ForceMode2D.Impulse);

			}
			else
			{
				CageProjectile proj = cageProjPrefab.GetPooledInstance<CageProjectile>();
				proj.lifeTime = projecitleLifeTime;
				proj.SetSelfDisable(projecitleLifeTime);
				proj.transform.position = transform.up*distanceToInstantiate + transform.position;
				proj.rb.AddForce(transform.up*projectileForce, ForceMode2D.Impulse);
			}
		}
	}
