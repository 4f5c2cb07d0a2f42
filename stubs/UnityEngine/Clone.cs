// Stand-in for the Unity engine: Instantiate's cloning of hierarchies and serialized fields
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

#pragma warning disable SYSLIB0050 // the Serializable/NonSerialized markers are what the engine's serializer reads

namespace UnityEngine
{
	/// <summary>
	/// Clones a GameObject hierarchy with its components. Engine components copy all their fields; game
	/// scripts copy their serialized fields (public or [SerializeField], not [NonSerialized]) and keep the
	/// initializers for the rest. References into the cloned hierarchy are pointed at the clone.
	/// </summary>
	internal static class Cloner
	{
		static readonly Assembly engine = typeof(Object).Assembly;
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		static readonly Dictionary<Type, bool> deepStructCache = new Dictionary<Type, bool>();
		const int MaxDepth = 10;

		internal static T Instantiate<T>(T original, Transform parent, bool place, Vector3 position, Quaternion rotation) where T : Object
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is not GameObject && original is not Component)
				return (T)ShallowCopy(original);

			GameObject src = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CloneTree(src, null, map);
			clone.name = src.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component from && from is not Transform)
					CopyFields(from, pair.Value, from.GetType(), map, 0);

			Transform ct = clone.transform;
			if (parent is not null)
				ct.LinkParent(parent);
			if (place)
			{
				ct.position = position;
				ct.rotation = rotation;
			}
			else if (parent is null)
			{
				ct.position = src.transform.position;
				ct.rotation = src.transform.rotation;
			}

			if (parent is null || !parent.gameObject.isAsset)
			{
				Engine.SetAsset(clone, false);
				if (clone.activeInHierarchy)
					Engine.ActivationChanged(clone, true);
			}
			return (T)map[original];
		}

		/// <summary>Builds the clone objects (as assets: no registration, no messages yet).</summary>
		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, true);
			go.tag = src.tag;
			go.layer = src.layer;
			go.SetActiveRaw(src.activeSelf);
			Transform st = src.transform, t = go.transform;
			t.m_LocalPosition = st.m_LocalPosition;
			t.m_LocalRotation = st.m_LocalRotation;
			t.m_LocalScale = st.m_LocalScale;
			if (parent is not null)
				t.LinkParent(parent);
			map[src] = go;
			map[st] = t;
			foreach (Component c in src.components)
			{
				if (c is Transform)
					continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour b)
					((Behaviour)copy).m_Enabled = b.m_Enabled;
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in st.children)
				CloneTree(child.gameObject, t, map);
			return go;
		}

		/// <summary>ScriptableObjects and other assets: a field-by-field copy.</summary>
		static Object ShallowCopy(Object original)
		{
			Type t = original.GetType();
			var copy = (Object)Create(t);
			// Every instance field is copied as it stands, serialized or not, so arrays, lists and
			// class instances end up shared with the original. Unity copies only serialized
			// fields, by value, and leaves the rest at their initializers.
			for (Type k = t; k != typeof(Object); k = k.BaseType)
				foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(copy, f.GetValue(original));
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static object Create(Type t)
		{
			try
			{
				return Activator.CreateInstance(t, true);
			}
			catch (MissingMethodException)
			{
				return RuntimeHelpers.GetUninitializedObject(t);
			}
		}

		static void CopyFields(object from, object to, Type t, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo f in FieldsToCopy(t))
				f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
		}

		/// <summary>Fields copied for a type: every field of engine types, serialized fields of game types.</summary>
		static FieldInfo[] FieldsToCopy(Type t)
		{
			if (fieldCache.TryGetValue(t, out var cached))
				return cached;
			var list = new List<FieldInfo>();
			for (Type k = t; k != null && k != typeof(object); k = k.BaseType)
			{
				if (k == typeof(Object) || k == typeof(Component) || k == typeof(Behaviour) || k == typeof(MonoBehaviour) || k == typeof(ScriptableObject))
					break;
				bool engineType = k.Assembly == engine;
				foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (engineType)
						list.Add(f);
					else if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || HasSerializeField(f)) && Serializable(f.FieldType))
						list.Add(f);
				}
			}
			cached = list.ToArray();
			fieldCache[t] = cached;
			return cached;
		}

		static bool HasSerializeField(FieldInfo f)
		{
			foreach (CustomAttributeData a in f.CustomAttributes)
				if (a.AttributeType.Name == "SerializeField")
					return true;
			return false;
		}

		/// <summary>Whether a game field of this type is serialized (and so copied) by the engine.</summary>
		static bool Serializable(Type ft)
		{
			if (ft.IsPrimitive || ft.IsEnum || ft == typeof(string) || typeof(Object).IsAssignableFrom(ft))
				return true;
			if (typeof(Delegate).IsAssignableFrom(ft) || ft.IsPointer)
				return false;
			if (ft.IsArray)
				return ft.GetArrayRank() == 1 && Serializable(ft.GetElementType());
			// Generic types other than List count as not serialized in this stub. Unity also
			// serializes fields whose type is a [Serializable] generic class.
			if (ft.IsGenericType)
				return ft.GetGenericTypeDefinition() == typeof(List<>) && Serializable(ft.GetGenericArguments()[0]);
			if (ft.Assembly == engine)
				return true;
			if (ft.IsAbstract || ft.IsInterface || ft == typeof(object))
				return false;
			return (ft.Attributes & TypeAttributes.Serializable) != 0;
		}

		/// <summary>Copies a field value: objects remapped into the clone, arrays, lists and plain classes deep-copied.</summary>
		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			// A null value stays null in this stub. Unity's serializer instead gives a serialized
			// array, list or [Serializable] class field an empty instance.
			if (v == null)
				return null;
			if (v is Object o)
				return map.TryGetValue(o, out var mapped) ? mapped : o;
			Type t = v.GetType();
			// Past ten levels this stub shares the original object with the clone. Unity stops
			// serializing at its depth limit instead.
			if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate || depth >= MaxDepth)
				return v;
			if (v is Array a)
			{
				if (a.Rank != 1)
					return a.Clone();
				Type et = t.GetElementType();
				if (et.IsPrimitive || et.IsEnum || (et.IsValueType && !NeedsDeep(et)))
					return a.Clone();
				Array r = Array.CreateInstance(et, a.Length);
				for (int i = 0; i < a.Length; i++)
					r.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return r;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)v;
				var r = (IList)Activator.CreateInstance(t, list.Count);
				foreach (object e in list)
					r.Add(CopyValue(e, map, depth + 1));
				return r;
			}
			if (t.IsValueType)
			{
				if (NeedsDeep(t))
					CopyFields(v, v, t, map, depth + 1);   // v is already a boxed copy
				return v;
			}
			if (t.Assembly == engine || (!t.IsGenericType && (t.Attributes & TypeAttributes.Serializable) != 0))
			{
				object r = Create(t);
				CopyFields(v, r, t, map, depth + 1);
				return r;
			}
			return v;
		}

		/// <summary>Whether a struct holds references that may need remapping or copying.</summary>
		static bool NeedsDeep(Type t)
		{
			if (deepStructCache.TryGetValue(t, out bool deep))
				return deep;
			deepStructCache[t] = false;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				Type ft = f.FieldType;
				if (ft.IsPrimitive || ft.IsEnum || ft == typeof(string))
					continue;
				if (!ft.IsValueType || NeedsDeep(ft))
				{
					deep = true;
					break;
				}
			}
			deepStructCache[t] = deep;
			return deep;
		}
	}
}
