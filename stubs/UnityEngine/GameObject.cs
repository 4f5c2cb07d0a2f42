// Stand-in for the Unity engine: GameObject (components, active state, tags, layers)
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		readonly Transform m_Transform;
		bool m_Active = true;
		internal bool isAsset;      // a prefab (or part of one): no messages, not found, not unloaded
		internal bool keepOnLoad;   // set on a root by DontDestroyOnLoad

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			components.Add(m_Transform);
			if (!asset)
			{
				Engine.sceneObjects.Add(this);
				Engine.Register(m_Transform);
			}
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf { get { return m_Active; } }

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed)
					return false;
				for (Transform t = m_Transform; t is not null; t = t.parentRaw)
					if (!t.m_GameObject.m_Active)
						return false;
				return true;
			}
		}

		/// <summary>Drives Awake/OnEnable or OnDisable of this object's and its children's scripts.</summary>
		public void SetActive(bool value)
		{
			if (m_Active == value)
				return;
			bool before = activeInHierarchy;
			m_Active = value;
			bool after = activeInHierarchy;
			if (before != after)
				Engine.ActivationChanged(this, after);
		}

		internal void SetActiveRaw(bool value) { m_Active = value; }

		public bool CompareTag(string tag) { return this.tag == tag; }

		// ---- components ----

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			foreach (Type required in RequiredComponents(componentType))
				if (FindComponent(required) == null)
					AddComponent(required);
			var c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			return c;
		}

		/// <summary>Attaches a new component: registered and (outside a scene build) woken if the object is active.</summary>
		internal void Attach(Component c)
		{
			c.m_GameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b)
				b.msgs = Messages.For(b.GetType());
			if (!isAsset)
			{
				Engine.Register(c);
				if (c is MonoBehaviour mb)
					Engine.Wake(mb);
			}
		}

		internal Component FindComponent(Type t)
		{
			foreach (Component c in components)
				if (t.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T found)
					return found;
			return default(T);
		}

		/// <summary>This object first, then its parents.</summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = m_Transform; t is not null; t = t.parentRaw)
			{
				T found = t.m_GameObject.GetComponent<T>();
				if (found != null)
					return found;
			}
			return default(T);
		}

		/// <summary>This object and its descendants, skipping inactive ones unless asked.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var result = new List<T>();
			CollectInChildren(this, includeInactive, result);
			return result.ToArray();
		}

		static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> result)
		{
			if (!includeInactive && !go.m_Active)
				return;
			foreach (Component c in go.components)
				if (c is T found)
					result.Add(found);
			foreach (Transform child in go.m_Transform.children)
				CollectInChildren(child.m_GameObject, includeInactive, result);
		}

		/// <summary>This object and all its descendants, parents before children.</summary>
		internal void CollectHierarchy(List<GameObject> into)
		{
			into.Add(this);
			foreach (Transform child in m_Transform.children)
				child.m_GameObject.CollectHierarchy(into);
		}

		/// <summary>Used by the physics: calls a message (0 or 1 parameter) on every script of this
		/// object, enabled or not, if the object is active in the scene.</summary>
		internal void SendToScripts(string methodName, object arg)
		{
			if (isAsset || !activeInHierarchy)
				return;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour b && !b.destroyed)
					Engine.Call(b, Messages.Find(b.GetType(), methodName), arg);
		}

		// ---- tags ----

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.sceneObjects)
				if (go.tag == tag && go.activeInHierarchy)
					return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var result = new List<GameObject>();
			foreach (GameObject go in Engine.sceneObjects)
				if (go.tag == tag && go.activeInHierarchy)
					result.Add(go);
			return result.ToArray();
		}

		// ---- [RequireComponent] on a script adds the required components first ----

		static readonly Dictionary<Type, List<Type>> requiredCache = new Dictionary<Type, List<Type>>();

		static List<Type> RequiredComponents(Type t)
		{
			if (requiredCache.TryGetValue(t, out var list))
				return list;
			list = new List<Type>();
			for (Type k = t; k != null && k != typeof(Component); k = k.BaseType)
				foreach (CustomAttributeData a in k.GetCustomAttributesData())
					if (a.AttributeType.Name == "RequireComponent")
						foreach (CustomAttributeTypedArgument arg in a.ConstructorArguments)
							if (arg.Value is Type req && typeof(Component).IsAssignableFrom(req) && req != typeof(Transform))
								list.Add(req);
			requiredCache[t] = list;
			return list;
		}
	}
}
