// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (coroutines, Invoke)
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject?.transform; } }

		public string tag
		{
			get { return m_GameObject.tag; }
			set { m_GameObject.tag = value; }
		}

		internal override string GetName() { return m_GameObject is null ? base.GetName() : m_GameObject.name; }

		internal override void SetName(string value)
		{
			if (m_GameObject is null)
				base.SetName(value);
			else
				m_GameObject.name = value;
		}

		/// <summary>
		/// Any string is compared as it stands here. Unity reports an error when the tag is not
		/// defined in the project.
		/// </summary>
		public bool CompareTag(string tag) { return m_GameObject.tag == tag; }
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		/// <summary>For scripts: false stops Start/Update/FixedUpdate and sends OnDisable; true sends OnEnable.</summary>
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				EnabledChanged();
			}
		}

		internal virtual void EnabledChanged() { }

		public bool isActiveAndEnabled
		{
			get { return m_Enabled && m_GameObject is not null && m_GameObject.activeInHierarchy; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal Messages msgs;
		internal bool awoken;    // Awake was called
		internal bool running;   // OnEnable was called and OnDisable not since
		internal bool started;   // Start was called
		internal List<Coroutine> routines;

		public static void print(object message) { Debug.Log(message); }

		internal override void EnabledChanged()
		{
			if (m_GameObject is null || m_GameObject.isAsset || !awoken || destroyed || !m_GameObject.activeInHierarchy)
				return;
			if (m_Enabled)
				Engine.Wake(this);
			else if (running)
			{
				running = false;
				Engine.Call(this, msgs.onDisable, null);
			}
		}

		// ---- coroutines: owned by this script, stopped when its object goes inactive or is destroyed ----

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
			{
				Debug.LogError("StartCoroutine: the routine is null.");
				return null;
			}
			if (destroyed || m_GameObject is null || m_GameObject.isAsset || !m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Engine.StartCoroutine(this, routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null && routine.owner == this)
				Engine.FinishCoroutine(routine);
		}

		/// <summary>Stops the coroutines started with this very iterator (a fresh iterator stops nothing).</summary>
		public void StopCoroutine(IEnumerator routine)
		{
			if (routines == null || routine == null)
				return;
			foreach (Coroutine c in routines.ToArray())
				if (c.routine == routine)
					Engine.FinishCoroutine(c);
		}

		public void StopAllCoroutines() { Engine.StopCoroutines(this); }

		// ---- Invoke by method name, on scaled time ----

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }

		/// <summary>
		/// A repeatRate of zero or less makes the method run once in this stub, because the entry
		/// is dropped after its first call. Unity rejects a repeat rate that is not above a small
		/// positive minimum.
		/// </summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke() { Engine.CancelInvokes(this, null); }

		public void CancelInvoke(string methodName) { Engine.CancelInvokes(this, methodName); }
	}
}
