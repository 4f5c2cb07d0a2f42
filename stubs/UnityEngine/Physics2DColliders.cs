// Stand-in for the Unity engine: 2D colliders (circle, box) in world space, and the collision data sent with OnCollisionEnter2D.
using System;

namespace UnityEngine
{
	/// <summary>A collider's shape in world space for one query: a circle, or a box with its (possibly rotated) axes.</summary>
	internal struct Shape2D
	{
		public bool circle;
		public float cx, cy;      // centre
		public float r;           // circle radius
		public float ux, uy;      // box local x axis (unit)
		public float vx, vy;      // box local y axis (unit)
		public float hx, hy;      // box half extents
		public float minX, maxX, minY, maxY;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }
		public PhysicsMaterial2D sharedMaterial { get; set; }

		/// <summary>The Rigidbody2D on this object or the nearest parent that has one.</summary>
		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
					if (rb != null)
						return rb;
				}
				return null;
			}
		}

		/// <summary>Fills the world-space shape; false when this collider has no shape of its own.</summary>
		internal virtual bool ComputeShape(ref Shape2D s)
		{
			return false;
		}

		/// <summary>World centre of the offset, the unit axes of the transform and the lossy scale.</summary>
		internal void Frame(ref Shape2D s, out float sx, out float sy)
		{
			Transform t = transform;
			Vector3 p = t.position;
			Vector3 right = t.right;
			Vector3 up = t.up;
			Vector3 scale = t.lossyScale;
			sx = scale.x;
			sy = scale.y;
			Unit(right.x, right.y, 1f, 0f, out s.ux, out s.uy);
			Unit(up.x, up.y, -s.uy, s.ux, out s.vx, out s.vy);
			Vector2 o = offset;
			float ox = o.x * sx, oy = o.y * sy;
			s.cx = p.x + s.ux * ox + s.vx * oy;
			s.cy = p.y + s.uy * ox + s.vy * oy;
		}

		static void Unit(float x, float y, float fx, float fy, out float ox, out float oy)
		{
			float len = MathF.Sqrt(x * x + y * y);
			if (len < 1e-6f)
			{
				ox = fx;
				oy = fy;
				return;
			}
			ox = x / len;
			oy = y / len;
		}
	}

	public sealed class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;

		internal override bool ComputeShape(ref Shape2D s)
		{
			Frame(ref s, out float sx, out float sy);
			s.circle = true;
			s.r = radius * MathF.Max(MathF.Abs(sx), MathF.Abs(sy));
			s.minX = s.cx - s.r;
			s.maxX = s.cx + s.r;
			s.minY = s.cy - s.r;
			s.maxY = s.cy + s.r;
			return true;
		}
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1f, 1f);

		internal override bool ComputeShape(ref Shape2D s)
		{
			Frame(ref s, out float sx, out float sy);
			Vector2 sz = size;
			s.circle = false;
			s.hx = MathF.Abs(sz.x * sx) * 0.5f;
			s.hy = MathF.Abs(sz.y * sy) * 0.5f;
			float ex = MathF.Abs(s.ux) * s.hx + MathF.Abs(s.vx) * s.hy;
			float ey = MathF.Abs(s.uy) * s.hx + MathF.Abs(s.vy) * s.hy;
			s.minX = s.cx - ex;
			s.maxX = s.cx + ex;
			s.minY = s.cy - ey;
			s.maxY = s.cy + ey;
			return true;
		}
	}

	public struct ContactPoint2D
	{
		internal ContactPoint2D(Vector2 point, Vector2 normal)
		{
			this.point = point;
			this.normal = normal;
		}

		public Vector2 point { get; }
		/// <summary>Points from the other collider towards the one receiving the message.</summary>
		public Vector2 normal { get; }
	}

	/// <summary>What OnCollisionEnter2D receives: the other side of the contact.</summary>
	public class Collision2D
	{
		internal Collision2D(Collider2D other, ContactPoint2D contact, Vector2 relativeVelocity)
		{
			collider = other;
			rigidbody = other.attachedRigidbody;
			contacts = new ContactPoint2D[] { contact };
			this.relativeVelocity = relativeVelocity;
		}

		public Collider2D collider { get; }
		public Rigidbody2D rigidbody { get; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public ContactPoint2D[] contacts { get; }
		/// <summary>The receiver's body velocity minus the other body's (a missing body counts as still).</summary>
		public Vector2 relativeVelocity { get; }
	}
}
