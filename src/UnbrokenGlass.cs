/*
 * A glass pane that shatters when something hits it at or above a speed threshold. Each enable
 * picks one broken-glass prefab at random and records the pane's current scale. On a hard enough
 * hit, it halves the ball's speed and shakes the camera. It then places the chosen broken glass
 * with the pane's position and rotation, plays an explosion effect at the first contact point, and
 * blows the shards apart. Last, the pane returns its GameElement to the pool.
 */
using UnityEngine;

	public class UnbrokenGlass : MonoBehaviour
	{
		public PooledObject[] brokenGlassPrefabs;

		int selectedIndex;
		PooledObject brokenGlass;
		public float force;
		Vector3 currentInstanceScale;

		public float velocityTreshold;

		Rigidbody2D entranceRb;
		Vector2 entranceVelocity;
		float ballVelocity;
		public Collider2D collider;
		public StandardJuice glassExplosion;

		GameElement ge;
		void Start()
		{
			ge = GetComponent<GameElement>();
		}

		void OnEnable()
		{
			// This runs on every enable, so a pooled pane can get a different broken-glass variant
			// and scale each time it is reused.
			selectedIndex = Random.Range(0, brokenGlassPrefabs.Length);
			currentInstanceScale = transform.localScale;
		}
		void OnCollisionEnter2D(Collision2D target)
		{
			// The hit speed is read from the colliding body's rigidbody, not from the ball.
			if (target.rigidbody.velocity.magnitude >= velocityTreshold)
			{
				// The ball's velocity is set to half of Ball.instance.rBVelocity. The shake
				// strength then uses that reduced speed.
				Ball.instance.rb.velocity = Ball.instance.rBVelocity*0.5f;
				ShakeManager.instance.Shake(Ball.instance.rb.velocity.magnitude, ShakeOrigin.Glass);
				brokenGlass =	brokenGlassPrefabs[selectedIndex].GetPooledInstance<PooledObject>();
				brokenGlass.transform.position = transform.position;
				brokenGlass.transform.rotation = transform.rotation;

				Vector3 collisionPoint = target.contacts[0].point;

				StandardJuice explosion = glassExplosion.GetPooledInstance<StandardJuice>();
				explosion.transform.position = collisionPoint;

				ApplyExplosion(brokenGlass.transform, collisionPoint);
				ge.ReturnToPool();
			}
		}

		/// <summary>
		/// For each shard: it gives the shard the pane's recorded scale, scales the shard's local
		/// offset the same way, then pushes it away from the explosion point. Scaling the offsets
		/// keeps the shards spread over the pane's real size. For example, a shard at (1, 0.5, 0)
		/// in a pane scaled (2, 3, 1) moves to (2, 1.5, 0).
		/// </summary>
		public void ApplyExplosion(Transform brokenGlassInstance, Vector3 explosionPosition)
		{
			int count = brokenGlassInstance.childCount;

			for (int i = 0; i < count; i++)
			{
				Transform child = brokenGlassInstance.GetChild(i);
				child.localScale = currentInstanceScale;
				Vector3 scaledPosition = new Vector3(child.localPosition.x*currentInstanceScale.x, child.localPosition.y*currentInstanceScale.y, child.localPosition.z*currentInstanceScale.z);
				child.localPosition = scaledPosition;
				Rigidbody2D childRb = child.gameObject.GetComponent<Rigidbody2D>();
				Vector2 childPos = new Vector2(child.position.x, child.position.y);
				Vector2 explosionPoint = new Vector2(explosionPosition.x, explosionPosition.y);
				// The direction runs from the explosion point to the shard, plus 0.2 upward, and
				// is normalized, so every shard gets an impulse of the same size, force. The small
				// upward bias makes shards lying level with the impact drift upward. The impulse
				// is applied at the explosion point, which can also make the shard spin.
				childRb.AddForceAtPosition((childPos - explosionPoint + Vector2.up*0.2f).normalized*force, explosionPoint, ForceMode2D.Impulse);
			}






		}


	}
