// Stand-in for the Unity engine: Object (fake null, names, Instantiate, Destroy, finding objects)
using System;

namespace UnityEngine
{
	/// <summary>Base of every engine object. A destroyed object compares equal to null and tests false.</summary>
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return objectName; }
		internal virtual void SetName(string value) { objectName = value ?? ""; }

		static bool IsNull(Object o) { return o is null || o.destroyed; }

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNull(x), yNull = IsNull(y);
			if (xNull || yNull)
				return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		public override bool Equals(object other)
		{
			if (other is Object o)
				return this == o;
			return other == null && destroyed;
		}

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString()
		{
			return destroyed ? "null" : name + " (" + GetType().FullName + ")";
		}

		// ---- Instantiate: clones a GameObject (or a component's GameObject) with children and components ----

		public static T Instantiate<T>(T original) where T : Object
		{
			return Cloner.Instantiate(original, null, false, default(Vector3), default(Quaternion));
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return Cloner.Instantiate(original, parent, false, default(Vector3), default(Quaternion));
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return Cloner.Instantiate(original, null, true, position, rotation);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			return Cloner.Instantiate(original, parent, true, position, rotation);
		}

		// ---- Destroy: deferred to the end of the frame, or after t seconds of scaled time ----

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
				return;
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go is not null && go.isAsset)
			{
				Debug.LogError("Destroying assets is not permitted to avoid data loss.");
				return;
			}
			Engine.QueueDestroy(obj, t);
		}

		/// <summary>Keeps the object's root (and so the whole hierarchy) through scene loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (IsNull(go) || go.isAsset)
				return;
			go.transform.root.gameObject.keepOnLoad = true;
		}

		// ---- Finding live objects (active objects in the loaded scenes, DontDestroyOnLoad included) ----

		public static T FindObjectOfType<T>() where T : Object
		{
			var found = Engine.FindLive<T>(true);
			return found.Count > 0 ? found[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.FindLive<T>(false).ToArray();
		}
	}
}
