/*
 * Sprays pooled tiny balls from the object for as long as it exists. It fires once at Start and
 * then again every fireRate seconds. Each ball spawns at a random point within radius of the
 * object's position and is pushed along the local up axis.
 */
using UnityEngine;
using System.Collections;

	public class TinyBalls : MonoBehaviour
	{
		public TinyBall prefab;
		public float fireRate;
		public float force;
		public float tinyBallLife;
		public float radius = 0.7f;
		void Start()
		{
			StartCoroutine(FireBall());
		}

		IEnumerator FireBall()
		{
			while (true)
			{
				Fire();
				yield return new WaitForSeconds(fireRate);
			}
		}

		void Fire()
		{
			TinyBall thisBall = prefab.GetPooledInstance<TinyBall>();
			thisBall.transform.position = new Vector2(transform.position.x, transform.position.y) + Random.insideUnitCircle*radius;
			// The lifetime is stored on the ball and also given to SetSelfDisable, so each pooled
			// ball is disabled after tinyBallLife seconds.
			thisBall.lifeTime = tinyBallLife;
			thisBall.SetSelfDisable(tinyBallLife);
			thisBall.rb.AddForce(transform.up*force, ForceMode2D.Impulse);
		}
	}
