// Stand-in for the Unity engine: Transform (hierarchy, local and world position, rotation and scale)
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// World position, rotation and scale are worked out on every read, recursively up the
	/// parentRaw chain, and are never cached. GetEnumerator walks a copy of the children. Unity's
	/// enumerator reads the children live by index, so re-parenting a child during a foreach skips
	/// children in Unity but not here.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal Vector3 m_LocalPosition = Vector3.zero;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = Vector3.one;
		internal Transform parentRaw;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

		public Vector3 position
		{
			get { return parentRaw is null ? m_LocalPosition : parentRaw.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = parentRaw is null ? value : parentRaw.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentRaw is null ? m_LocalRotation : parentRaw.rotation * m_LocalRotation; }
			set { m_LocalRotation = parentRaw is null ? value : Quaternion.Inverse(parentRaw.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return m_LocalRotation.eulerAngles; }
			set { m_LocalRotation = Quaternion.Euler(value); }
		}

		/// <summary>The product of the scales up the hierarchy (rotation ignored).</summary>
		public Vector3 lossyScale
		{
			get { return parentRaw is null ? m_LocalScale : Vector3.Scale(parentRaw.lossyScale, m_LocalScale); }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, point);
			return parentRaw is null ? p : parentRaw.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = parentRaw is null ? point : parentRaw.InverseTransformPoint(point);
			Vector3 v = Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition);
			return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		/// <summary>Rotates about the local axes (Euler angles in degrees).</summary>
		public void Rotate(Vector3 eulers) { m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulers); }

		// ---- hierarchy ----

		/// <summary>Setting the parent keeps the world position, like SetParent(p).</summary>
		public Transform parent
		{
			get { return parentRaw; }
			set { SetParent(value, true); }
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.parentRaw is not null)
					t = t.parentRaw;
				return t;
			}
		}

		public int childCount { get { return children.Count; } }
		/// <summary>
		/// An index out of range throws the List's ArgumentOutOfRangeException here, where Unity
		/// throws a UnityException reporting that the child is out of bounds.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>The direct children (a snapshot, so the loop may re-parent them).</summary>
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, parentRaw))
				return;
			for (Transform t = p; t is not null; t = t.parentRaw)
				if (ReferenceEquals(t, this))
				{
					Debug.LogError("SetParent: a transform cannot become a child of itself or of its children.");
					return;
				}
			GameObject go = m_GameObject;
			Vector3 worldPos = position, worldScale = lossyScale;
			Quaternion worldRot = rotation;
			bool wasActive = go.activeInHierarchy;
			bool wasAsset = go.isAsset;

			LinkParent(p);
			if (worldPositionStays)
			{
				position = worldPos;
				rotation = worldRot;
				Vector3 ps = p is null ? Vector3.one : p.lossyScale;
				m_LocalScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
			}

			bool asset = p is not null && p.m_GameObject.isAsset;
			if (asset != wasAsset)
				Engine.SetAsset(go, asset);
			bool nowActive = go.activeInHierarchy;
			if (!asset && (wasAsset ? nowActive : nowActive != wasActive))
				Engine.ActivationChanged(go, nowActive);
		}

		/// <summary>Changes the parent without keeping anything and without messages.</summary>
		internal void LinkParent(Transform p)
		{
			if (parentRaw is not null)
				parentRaw.children.Remove(this);
			parentRaw = p;
			if (p is not null)
				p.children.Add(this);
		}
	}
}
