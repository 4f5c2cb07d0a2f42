// Stand-in for the Unity engine: 2D physics world (gravity, plain integration, solid contacts resolved plainly: push-out and bounce, no friction, no rotation; point effector forces, fixed joints; overlap messages, raycasts, layer matrix).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public static class Physics2D
	{
		static readonly Vector2 DefaultGravity = new Vector2(0f, -9.81f);

		public static Vector2 gravity { get; set; } = DefaultGravity;

		// Layer collision matrix: bit b of ignored[a] set when layers a and b do not touch.
		static readonly uint[] ignored = new uint[32];

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			CheckLayer(layer1);
			CheckLayer(layer2);
			if (ignore)
			{
				ignored[layer1] |= 1u << layer2;
				ignored[layer2] |= 1u << layer1;
			}
			else
			{
				ignored[layer1] &= ~(1u << layer2);
				ignored[layer2] &= ~(1u << layer1);
			}
		}

		public static bool GetIgnoreLayerCollision(int layer1, int layer2)
		{
			CheckLayer(layer1);
			CheckLayer(layer2);
			return (ignored[layer1] & (1u << layer2)) != 0;
		}

		static void CheckLayer(int layer)
		{
			if (layer < 0 || layer > 31)
				throw new ArgumentOutOfRangeException(nameof(layer), "Layer numbers must be between 0 and 31.");
		}

		/// <summary>Forgets gravity changes, the layer matrix and every tracked overlap (for EngineHost.Reset).</summary>
		internal static void ResetState()
		{
			gravity = DefaultGravity;
			Array.Clear(ignored);
			pairs.Clear();
			events.Clear();
			Array.Clear(entries);
			stamp = 0;
		}

		// ---------------------------------------------------------------- raycasts

		/// <summary>Nearest enabled collider on an active object in the mask along the ray (triggers included).
		/// A ray starting inside a collider hits it at distance 0.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -5)
		{
			float len = MathF.Sqrt(direction.x * direction.x + direction.y * direction.y);
			if (len < 1e-9f || distance < 0f)
				return default;
			float dx = direction.x / len, dy = direction.y / len;

			Collider2D best = null;
			float bestT = float.PositiveInfinity, bnx = 0f, bny = 0f;
			Shape2D s = default;
			foreach (Collider2D c in Engine.FindLive<Collider2D>(false))
			{
				if (c == null || !c.enabled)
					continue;
				GameObject go = c.gameObject;
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
					continue;
				if (!c.ComputeShape(ref s))
					continue;
				if (RayShape(ref s, origin.x, origin.y, dx, dy, out float t, out float nx, out float ny) && t <= distance && t < bestT)
				{
					best = c;
					bestT = t;
					bnx = nx;
					bny = ny;
				}
			}
			if (best == null)
				return default;
			return new RaycastHit2D(best, new Vector2(origin.x + dx * bestT, origin.y + dy * bestT), new Vector2(bnx, bny), bestT);
		}

		static bool RayShape(ref Shape2D s, float ox, float oy, float dx, float dy, out float t, out float nx, out float ny)
		{
			t = 0f;
			nx = -dx;
			ny = -dy;
			float mx = ox - s.cx, my = oy - s.cy;
			if (s.circle)
			{
				float c = mx * mx + my * my - s.r * s.r;
				if (c <= 0f)
					return true;
				float b = mx * dx + my * dy;
				float disc = b * b - c;
				if (b > 0f || disc < 0f)
					return false;
				t = -b - MathF.Sqrt(disc);
				float px = ox + dx * t - s.cx, py = oy + dy * t - s.cy;
				float pl = MathF.Sqrt(px * px + py * py);
				if (pl > 1e-9f)
				{
					nx = px / pl;
					ny = py / pl;
				}
				return true;
			}

			// box: slab test in the box's own frame
			float lox = mx * s.ux + my * s.uy, loy = mx * s.vx + my * s.vy;
			float ldx = dx * s.ux + dy * s.uy, ldy = dx * s.vx + dy * s.vy;
			if (MathF.Abs(lox) <= s.hx && MathF.Abs(loy) <= s.hy)
				return true;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = 0;
			if (!Slab(lox, ldx, s.hx, ref tmin, ref tmax, ref axis, 1) || !Slab(loy, ldy, s.hy, ref tmin, ref tmax, ref axis, 2))
				return false;
			if (tmin > tmax || tmin < 0f)
				return false;
			t = tmin;
			FaceNormal(ref s, axis == 1, axis == 1 ? ldx : ldy, out nx, out ny);
			return true;
		}

		/// <summary>The normal of the box face along its local x (or y) axis, pointing against the sign of v.</summary>
		static void FaceNormal(ref Shape2D s, bool xAxis, float v, out float nx, out float ny)
		{
			float sign = v > 0f ? -1f : 1f;
			nx = (xAxis ? s.ux : s.vx) * sign;
			ny = (xAxis ? s.uy : s.vy) * sign;
		}

		static bool Slab(float o, float d, float h, ref float tmin, ref float tmax, ref int axis, int id)
		{
			if (MathF.Abs(d) < 1e-9f)
				return MathF.Abs(o) <= h;
			float t1 = (-h - o) / d, t2 = (h - o) / d;
			if (t1 > t2)
			{
				float tmp = t1;
				t1 = t2;
				t2 = tmp;
			}
			if (t1 > tmin)
			{
				tmin = t1;
				axis = id;
			}
			if (t2 < tmax)
				tmax = t2;
			return true;
		}

		// ---------------------------------------------------------------- simulation step

		struct Entry
		{
			public Shape2D s;
			public Collider2D col;
			public Rigidbody2D body;
			public int layer;
			public bool trigger;
			public bool dynamic;
			public PointEffector2D effector;
		}

		/// <summary>An unordered pair of colliders, compared by reference.</summary>
		readonly struct PairKey : IEquatable<PairKey>
		{
			public readonly Collider2D a, b;

			public PairKey(Collider2D a, Collider2D b)
			{
				this.a = a;
				this.b = b;
			}

			public bool Equals(PairKey o)
			{
				return (ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b)) || (ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a));
			}

			public override bool Equals(object obj)
			{
				return obj is PairKey k && Equals(k);
			}

			public override int GetHashCode()
			{
				return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b);
			}
		}

		struct PairState
		{
			public bool trigger;
			public int stamp;
		}

		enum Kind : byte { TriggerEnter, TriggerStay, TriggerExit, CollisionEnter }

		struct Event
		{
			public Kind kind;
			public Collider2D a, b;
			public Rigidbody2D bodyA, bodyB;
			public float px, py, nx, ny;   // contact point; normal from a towards b
			public Vector2 va, vb;         // body velocities before the contact is resolved
		}

		sealed class ByMinY : IComparer<Entry>
		{
			public int Compare(Entry x, Entry y)
			{
				return x.s.minY.CompareTo(y.s.minY);
			}
		}

		static readonly Dictionary<PairKey, PairState> pairs = new Dictionary<PairKey, PairState>();
		static readonly List<Event> events = new List<Event>();
		static readonly List<PairKey> ended = new List<PairKey>();
		static readonly ByMinY byMinY = new ByMinY();
		static Entry[] entries = new Entry[256];
		static int stamp;

		/// <summary>One fixed step, run by the player loop after FixedUpdate: integrate bodies, then find the
		/// pairs that start, keep or stop overlapping (pushing solid contacts apart and bouncing them, adding effector
		/// forces for the next step), hold the joints and send the trigger/collision messages.</summary>
		internal static void Step(float dt)
		{
			stamp++;
			Vector2 g = gravity;
			foreach (Rigidbody2D rb in Engine.FindLive<Rigidbody2D>(false))
			{
				if (rb != null && rb.gameObject.activeInHierarchy)
					rb.Integrate(dt, g);
			}

			int count = Collect();
			FindOverlaps(count);
			foreach (Joint2D j in Engine.FindLive<Joint2D>(false))
			{
				if (j != null && j.enabled)
					j.Hold(dt);
			}
			foreach (KeyValuePair<PairKey, PairState> kv in pairs)
			{
				if (kv.Value.stamp == stamp)
					continue;
				ended.Add(kv.Key);
				if (kv.Value.trigger)
					events.Add(new Event { kind = Kind.TriggerExit, a = kv.Key.a, b = kv.Key.b });
			}
			foreach (PairKey k in ended)
				pairs.Remove(k);
			ended.Clear();
			Array.Clear(entries, 0, count);

			try
			{
				for (int i = 0; i < events.Count; i++)
					Dispatch(events[i]);
			}
			finally
			{
				events.Clear();
			}
		}

		static int Collect()
		{
			List<Collider2D> cols = Engine.FindLive<Collider2D>(false);
			if (entries.Length < cols.Count)
				entries = new Entry[Math.Max(cols.Count, entries.Length * 2)];
			int n = 0;
			foreach (Collider2D c in cols)
			{
				if (c == null || !c.enabled)
					continue;
				GameObject go = c.gameObject;
				if (!go.activeInHierarchy)
					continue;
				ref Entry e = ref entries[n];
				if (!c.ComputeShape(ref e.s))
					continue;
				e.col = c;
				e.body = c.attachedRigidbody;
				e.layer = go.layer & 31;
				e.trigger = c.isTrigger;
				e.dynamic = e.body != null && !e.body.isKinematic;
				e.effector = c.isTrigger ? c.GetComponent<PointEffector2D>() : null; // an effector acts through its trigger only
				n++;
			}
			Array.Sort(entries, 0, n, byMinY);
			return n;
		}

		/// <summary>Sweep along y (the game scrolls vertically), then exact circle/box tests.</summary>
		static void FindOverlaps(int count)
		{
			for (int i = 0; i < count; i++)
			{
				ref Entry a = ref entries[i];
				for (int j = i + 1; j < count; j++)
				{
					ref Entry b = ref entries[j];
					if (b.s.minY > a.s.maxY)
						break;
					if (b.s.minX > a.s.maxX || b.s.maxX < a.s.minX)
						continue;
					if (a.body == null && b.body == null)
						continue;
					if (ReferenceEquals(a.body, b.body))
						continue;
					if ((ignored[a.layer] & (1u << b.layer)) != 0)
						continue;
					bool trigger = a.trigger || b.trigger;
					// solid contacts need a body that moves under forces; kinematic bodies only meet triggers and dynamic bodies
					if (!trigger && !a.dynamic && !b.dynamic)
						continue;
					if (!Overlap(ref a.s, ref b.s, out float px, out float py, out float nx, out float ny, out float depth))
						continue;

					ref PairState st = ref CollectionsMarshal.GetValueRefOrAddDefault(pairs, new PairKey(a.col, b.col), out bool existed);
					st.stamp = stamp;
					if (!existed)
					{
						st.trigger = trigger;
						events.Add(new Event { kind = trigger ? Kind.TriggerEnter : Kind.CollisionEnter, a = a.col, b = b.col,
							bodyA = a.body, bodyB = b.body, px = px, py = py, nx = nx, ny = ny, va = Velocity(a.body), vb = Velocity(b.body) });
					}
					else if (st.trigger)
					{
						events.Add(new Event { kind = Kind.TriggerStay, a = a.col, b = b.col });
					}
					if (!trigger)
						Resolve(ref a, ref b, nx, ny, depth);
					else
					{
						Push(ref a, ref b);
						Push(ref b, ref a);
					}
				}
			}
		}

		/// <summary>An enabled point effector on fx's trigger collider adds its force to the other's body, when the other's
		/// layer is in its mask, along the line from fx's centre to that body (negative: towards the centre).</summary>
		static void Push(ref Entry fx, ref Entry other)
		{
			PointEffector2D pe = fx.effector;
			if (pe == null || !pe.enabled || !other.dynamic || (pe.colliderMask & (1 << other.layer)) == 0)
				return;
			Vector3 p = other.body.transform.position;
			float dx = p.x - fx.s.cx, dy = p.y - fx.s.cy;
			float d = MathF.Sqrt(dx * dx + dy * dy);
			if (d < 1e-6f)
				return;
			float f = pe.forceMagnitude / d;
			other.body.AddForce(new Vector2(dx * f, dy * f));
		}

		static void Dispatch(Event e)
		{
			switch (e.kind)
			{
				case Kind.TriggerEnter:
				case Kind.TriggerStay:
					// a collider put away by an earlier message of this step (a collected coin) meets nothing more
					if (!Touching(e.a) || !Touching(e.b))
						break;
					string message = e.kind == Kind.TriggerEnter ? "OnTriggerEnter2D" : "OnTriggerStay2D";
					Send(e.a, message, e.b);
					Send(e.b, message, e.a);
					break;
				case Kind.TriggerExit:
					Send(e.a, "OnTriggerExit2D", e.b);
					Send(e.b, "OnTriggerExit2D", e.a);
					break;
				case Kind.CollisionEnter:
					Vector2 va = e.va, vb = e.vb;
					Vector2 point = new Vector2(e.px, e.py);
					if (Receives(e.a))
						e.a.gameObject.SendToScripts("OnCollisionEnter2D", new Collision2D(e.b,
							new ContactPoint2D(point, new Vector2(-e.nx, -e.ny)), new Vector2(va.x - vb.x, va.y - vb.y)));
					if (Receives(e.b))
						e.b.gameObject.SendToScripts("OnCollisionEnter2D", new Collision2D(e.a,
							new ContactPoint2D(point, new Vector2(e.nx, e.ny)), new Vector2(vb.x - va.x, vb.y - va.y)));
					break;
			}
		}

		/// <summary>Pushes the dynamic side(s) apart along the normal (a to b) by the depth, shared by inverse mass, and
		/// when they approach removes the normal relative velocity, bounced by the larger bounciness of the two.</summary>
		static void Resolve(ref Entry a, ref Entry b, float nx, float ny, float depth)
		{
			float ia = a.dynamic ? a.body.InverseMass : 0f, ib = b.dynamic ? b.body.InverseMass : 0f;
			float share = depth / (ia + ib);
			Move(ref a, -nx * share * ia, -ny * share * ia);
			Move(ref b, nx * share * ib, ny * share * ib);
			Vector2 va = Velocity(a.body), vb = Velocity(b.body);
			float approach = (va.x - vb.x) * nx + (va.y - vb.y) * ny;
			if (approach <= 0f)
				return;
			float j = approach * (1f + MathF.Max(Bounciness(a.col), Bounciness(b.col))) / (ia + ib);
			if (a.dynamic)
				a.body.velocity = new Vector2(va.x - nx * j * ia, va.y - ny * j * ia);
			if (b.dynamic)
				b.body.velocity = new Vector2(vb.x + nx * j * ib, vb.y + ny * j * ib);
		}

		/// <summary>Moves a dynamic entry's body and its shape for the rest of this step's tests.</summary>
		static void Move(ref Entry e, float dx, float dy)
		{
			if (!e.dynamic || (dx == 0f && dy == 0f))
				return;
			Transform t = e.body.transform;
			Vector3 p = t.position;
			t.position = new Vector3(p.x + dx, p.y + dy, p.z);
			e.s.cx += dx;
			e.s.cy += dy;
			e.s.minX += dx;
			e.s.maxX += dx;
			e.s.minY += dy;
			e.s.maxY += dy;
		}

		static float Bounciness(Collider2D c)
		{
			PhysicsMaterial2D m = c.sharedMaterial;
			return m != null ? m.bounciness : 0f;
		}

		static Vector2 Velocity(Rigidbody2D rb)
		{
			return rb != null ? rb.velocity : new Vector2(0f, 0f);
		}

		static bool Receives(Collider2D c)
		{
			return c != null && c.gameObject.activeInHierarchy;
		}

		static bool Touching(Collider2D c)
		{
			return Receives(c) && c.enabled;
		}

		/// <summary>A trigger message goes to the collider's object and, when it is another, to its body's object.</summary>
		static void Send(Collider2D self, string message, Collider2D other)
		{
			if (!Receives(self))
				return;
			GameObject go = self.gameObject;
			go.SendToScripts(message, other);
			Rigidbody2D rb = self.attachedRigidbody;
			if (rb != null && !ReferenceEquals(rb.gameObject, go))
				rb.gameObject.SendToScripts(message, other);
		}

		// ---------------------------------------------------------------- narrow phase

		/// <summary>True when the shapes overlap or touch; gives a contact point, the normal from a towards b and the penetration depth.</summary>
		static bool Overlap(ref Shape2D a, ref Shape2D b, out float px, out float py, out float nx, out float ny, out float depth)
		{
			if (a.circle && b.circle)
			{
				float dx = b.cx - a.cx, dy = b.cy - a.cy, rs = a.r + b.r;
				float d2 = dx * dx + dy * dy;
				px = py = depth = 0f;
				nx = 0f;
				ny = 1f;
				if (d2 > rs * rs)
					return false;
				float d = MathF.Sqrt(d2);
				depth = rs - d;
				if (d > 1e-6f)
				{
					nx = dx / d;
					ny = dy / d;
				}
				float along = a.r - (rs - d) * 0.5f;
				px = a.cx + nx * along;
				py = a.cy + ny * along;
				return true;
			}
			if (a.circle)
				return CircleBox(ref a, ref b, out px, out py, out nx, out ny, out depth);
			if (b.circle)
			{
				bool hit = CircleBox(ref b, ref a, out px, out py, out nx, out ny, out depth);
				nx = -nx;
				ny = -ny;
				return hit;
			}
			return BoxBox(ref a, ref b, out px, out py, out nx, out ny, out depth);
		}

		/// <summary>Circle c against box b; the contact point is the box point nearest the circle centre, the normal points from c to b.</summary>
		static bool CircleBox(ref Shape2D c, ref Shape2D b, out float px, out float py, out float nx, out float ny, out float depth)
		{
			float mx = c.cx - b.cx, my = c.cy - b.cy;
			float lx = mx * b.ux + my * b.uy, ly = mx * b.vx + my * b.vy;
			float clx = Math.Clamp(lx, -b.hx, b.hx), cly = Math.Clamp(ly, -b.hy, b.hy);
			px = b.cx + b.ux * clx + b.vx * cly;
			py = b.cy + b.uy * clx + b.vy * cly;
			float dx = px - c.cx, dy = py - c.cy;
			float d2 = dx * dx + dy * dy;
			nx = 0f;
			ny = 1f;
			depth = 0f;
			if (d2 > c.r * c.r)
				return false;
			if (d2 > 1e-12f)
			{
				float d = MathF.Sqrt(d2);
				depth = c.r - d;
				nx = dx / d;
				ny = dy / d;
				return true;
			}
			depth = MathF.Min(b.hx - MathF.Abs(lx), b.hy - MathF.Abs(ly)) + c.r;
			bool xFace = b.hx - MathF.Abs(lx) < b.hy - MathF.Abs(ly);
			FaceNormal(ref b, xFace, xFace ? lx : ly, out nx, out ny);
			return true;
		}

		/// <summary>Separating-axis test of two boxes; the contact point is the centre of their bounds' intersection, the depth the smallest overlap.</summary>
		static bool BoxBox(ref Shape2D a, ref Shape2D b, out float px, out float py, out float nx, out float ny, out float depth)
		{
			px = (MathF.Max(a.minX, b.minX) + MathF.Min(a.maxX, b.maxX)) * 0.5f;
			py = (MathF.Max(a.minY, b.minY) + MathF.Min(a.maxY, b.maxY)) * 0.5f;
			nx = 0f;
			ny = 1f;
			float best = float.PositiveInfinity;
			bool hit = Axis(ref a, ref b, a.ux, a.uy, ref best, ref nx, ref ny)
				&& Axis(ref a, ref b, a.vx, a.vy, ref best, ref nx, ref ny)
				&& Axis(ref a, ref b, b.ux, b.uy, ref best, ref nx, ref ny)
				&& Axis(ref a, ref b, b.vx, b.vy, ref best, ref nx, ref ny);
			depth = hit ? best : 0f;
			return hit;
		}

		static bool Axis(ref Shape2D a, ref Shape2D b, float x, float y, ref float best, ref float nx, ref float ny)
		{
			float ra = a.hx * MathF.Abs(a.ux * x + a.uy * y) + a.hy * MathF.Abs(a.vx * x + a.vy * y);
			float rb = b.hx * MathF.Abs(b.ux * x + b.uy * y) + b.hy * MathF.Abs(b.vx * x + b.vy * y);
			float dist = (b.cx - a.cx) * x + (b.cy - a.cy) * y;
			float depth = ra + rb - MathF.Abs(dist);
			if (depth < 0f)
				return false;
			if (depth < best)
			{
				best = depth;
				float sign = dist < 0f ? -1f : 1f;
				nx = x * sign;
				ny = y * sign;
			}
			return true;
		}
	}

	public struct RaycastHit2D
	{
		internal RaycastHit2D(Collider2D collider, Vector2 point, Vector2 normal, float distance)
		{
			this.collider = collider;
			this.point = point;
			this.normal = normal;
			this.distance = distance;
		}

		public Collider2D collider { get; }
		public Vector2 point { get; set; }
		public Vector2 normal { get; set; }
		public float distance { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }

		public static implicit operator bool(RaycastHit2D hit)
		{
			return hit.collider != null;
		}
	}

	public struct Ray2D
	{
		Vector2 dir;

		public Ray2D(Vector2 origin, Vector2 direction)
		{
			this.origin = origin;
			dir = Normalized(direction);
		}

		public Vector2 origin { get; set; }
		public Vector2 direction { get { return dir; } set { dir = Normalized(value); } }

		public Vector2 GetPoint(float distance)
		{
			return new Vector2(origin.x + dir.x * distance, origin.y + dir.y * distance);
		}

		static Vector2 Normalized(Vector2 v)
		{
			float len = MathF.Sqrt(v.x * v.x + v.y * v.y);
			return len > 1e-9f ? new Vector2(v.x / len, v.y / len) : new Vector2(0f, 0f);
		}
	}
}
