// Stand-in for the Unity engine: 2D rigid bodies, force modes, fixed joints (hold and break) and point effectors (their fields; Physics2D.Step applies the force).
using System;

namespace UnityEngine
{
	public enum ForceMode2D
	{
		Force = 0,
		Impulse = 1
	}

	/// <summary>A plain 2D body: gravity, forces, impulses and drag, integrated by Physics2D.Step once per fixed step.
	/// Physics2D.Step pushes it out of solid contacts and bounces it. Kinematic bodies are not moved by the simulation and ignore forces.</summary>
	public sealed class Rigidbody2D : Component
	{
		const float Rad2Deg = 57.29578f;

		Vector2 pendingForce;
		float pendingTorque;

		public Vector2 velocity { get; set; }
		/// <summary>Degrees per second about Z.</summary>
		public float angularVelocity { get; set; }
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public float gravityScale { get; set; } = 1f;
		public bool isKinematic { get; set; }
		public float mass { get; set; } = 1f;
		/// <summary>Local centre of mass (relative to the body's transform).</summary>
		public Vector2 centerOfMass { get; set; }
		/// <summary>The centre of mass in world space.</summary>
		public Vector2 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }

		internal float InverseMass { get { return mass > 0f ? 1f / mass : 1f; } }

		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			if (isKinematic)
				return;
			if (mode == ForceMode2D.Impulse)
			{
				float im = InverseMass;
				Vector2 v = velocity;
				velocity = new Vector2(v.x + force.x * im, v.y + force.y * im);
			}
			else
			{
				pendingForce = new Vector2(pendingForce.x + force.x, pendingForce.y + force.y);
			}
		}

		/// <summary>Adds the force as AddForce does; the torque from the offset to the centre of mass is not simulated.</summary>
		public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode = ForceMode2D.Force)
		{
			AddForce(force, mode);
		}

		/// <summary>Torque in the plane; the body's rotational inertia is taken to be its mass.</summary>
		public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
		{
			if (isKinematic)
				return;
			if (mode == ForceMode2D.Impulse)
				angularVelocity += torque * InverseMass * Rad2Deg;
			else
				pendingTorque += torque;
		}

		/// <summary>One fixed step: gravity and accumulated forces, drag, then moves and turns the transform.</summary>
		internal void Integrate(float dt, Vector2 gravity)
		{
			Vector2 force = pendingForce;
			float torque = pendingTorque;
			pendingForce = new Vector2(0f, 0f);
			pendingTorque = 0f;
			if (isKinematic)
				return;

			float im = InverseMass;
			Vector2 v = velocity;
			float vx = v.x + (gravity.x * gravityScale + force.x * im) * dt;
			float vy = v.y + (gravity.y * gravityScale + force.y * im) * dt;
			float damp = 1f / (1f + drag * dt);
			vx *= damp;
			vy *= damp;
			velocity = new Vector2(vx, vy);

			float w = (angularVelocity + torque * im * Rad2Deg * dt) / (1f + angularDrag * dt);
			angularVelocity = w;

			Transform t = transform;
			if (vx != 0f || vy != 0f)
			{
				Vector3 p = t.position;
				t.position = new Vector3(p.x + vx * dt, p.y + vy * dt, p.z);
			}
			if (w != 0f)
				t.rotation = Quaternion.Euler(0f, 0f, w * dt) * t.rotation;
		}
	}

	/// <summary>Keeps its body (the Rigidbody2D on its own object) where it was against connectedBody, from the step it
	/// takes hold; a side without a body (no Rigidbody2D on the joint's object, connectedBody null) is the world. Switched
	/// off, or its object made inactive, it takes hold anew. Past breakForce it is destroyed. No rotation is held.</summary>
	public class Joint2D : Behaviour
	{
		internal bool held;
		Rigidbody2D heldTo;
		Vector2 offset;

		public Rigidbody2D connectedBody { get; set; }
		public float breakForce { get; set; } = float.PositiveInfinity;

		internal override void EnabledChanged()
		{
			held = false;
		}

		/// <summary>One fixed step, after contacts: moves the dynamic side(s) back to the held offset, shared by inverse mass,
		/// and removes their relative velocity; that impulse over the step is the reaction force checked against breakForce.</summary>
		internal void Hold(float dt)
		{
			Rigidbody2D a = GetComponent<Rigidbody2D>();
			Rigidbody2D b = connectedBody ? connectedBody : null;
			if (ReferenceEquals(a, b))
				return;
			Vector3 pa = a != null ? a.transform.position : new Vector3(0f, 0f, 0f);
			Vector3 pb = b != null ? b.transform.position : new Vector3(0f, 0f, 0f);
			if (!held || !ReferenceEquals(b, heldTo))
			{
				held = true;
				heldTo = b;
				offset = new Vector2(pa.x - pb.x, pa.y - pb.y);
			}
			float ia = a != null && !a.isKinematic ? a.InverseMass : 0f, ib = b != null && !b.isKinematic ? b.InverseMass : 0f;
			if (ia + ib <= 0f)
				return;
			float ex = (pa.x - pb.x - offset.x) / (ia + ib), ey = (pa.y - pb.y - offset.y) / (ia + ib);
			Shift(a, -ex * ia, -ey * ia);
			Shift(b, ex * ib, ey * ib);
			Vector2 va = a != null ? a.velocity : new Vector2(0f, 0f), vb = b != null ? b.velocity : new Vector2(0f, 0f);
			float jx = (va.x - vb.x) / (ia + ib), jy = (va.y - vb.y) / (ia + ib);
			if (ia > 0f)
				a.velocity = new Vector2(va.x - jx * ia, va.y - jy * ia);
			if (ib > 0f)
				b.velocity = new Vector2(vb.x + jx * ib, vb.y + jy * ib);
			if (MathF.Sqrt(jx * jx + jy * jy) / dt > breakForce)
				Engine.DestroyNow(this);
		}

		static void Shift(Rigidbody2D rb, float dx, float dy)
		{
			if (dx == 0f && dy == 0f)
				return;
			Transform t = rb.transform;
			Vector3 p = t.position;
			t.position = new Vector3(p.x + dx, p.y + dy, p.z);
		}
	}

	public sealed class FixedJoint2D : Joint2D
	{
	}

	/// <summary>Physics2D.Step applies the force of an enabled effector to the bodies of the colliders touching its object's trigger collider.</summary>
	public class Effector2D : Behaviour
	{
		public int colliderMask { get; set; } = -1;
	}

	/// <summary>Each step pushes (positive forceMagnitude) or pulls (negative) a touching body along the line from the effector's collider centre to the body.</summary>
	public sealed class PointEffector2D : Effector2D
	{
		public float forceMagnitude { get; set; }
	}
}
