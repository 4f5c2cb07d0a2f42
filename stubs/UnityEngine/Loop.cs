// Stand-in for the Unity engine: the player loop (registry of live objects, messages, coroutines, invokes, destroys, scene loads)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	/// <summary>Handle of a running coroutine, returned by StartCoroutine.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal WaitKind wait;
		internal double until;
		internal int frame;
		internal Coroutine waitFor;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
			stack.Push(routine);
		}
	}

	internal enum WaitKind { NextFrame, ScaledTime, RealTime, EndOfFrame, Coroutine }

	/// <summary>Waits on scaled time (frozen while Time.timeScale is 0).</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Waits on unscaled time.</summary>
	public class WaitForSecondsRealtime
	{
		/// <summary>
		/// Unity's WaitForSecondsRealtime is a CustomYieldInstruction that can also be iterated.
		/// Here it is a plain class that only this coroutine runner recognises, by its type.
		/// </summary>
		public float waitTime { get; set; }
		public WaitForSecondsRealtime(float time) { waitTime = time; }
	}

	/// <summary>Resumes after all Updates of the frame.</summary>
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>The message methods of one script type, found by name on the class and its bases (private included).</summary>
	internal sealed class Messages
	{
		internal sealed class Message
		{
			internal MethodInfo method;
			internal bool takesArg;
		}

		internal Message awake, onEnable, start, update, fixedUpdate, onDisable, onDestroy;

		static readonly Dictionary<Type, Messages> byType = new Dictionary<Type, Messages>();
		static readonly Dictionary<(Type, string), Message> byName = new Dictionary<(Type, string), Message>();

		internal static Messages For(Type t)
		{
			if (byType.TryGetValue(t, out var m))
				return m;
			m = new Messages
			{
				awake = Find(t, "Awake"), onEnable = Find(t, "OnEnable"), start = Find(t, "Start"),
				update = Find(t, "Update"), fixedUpdate = Find(t, "FixedUpdate"),
				onDisable = Find(t, "OnDisable"), onDestroy = Find(t, "OnDestroy")
			};
			byType[t] = m;
			return m;
		}

		/// <summary>The most derived instance method of that name with 0 or 1 parameter, or null.</summary>
		internal static Message Find(Type t, string name)
		{
			if (byName.TryGetValue((t, name), out var msg))
				return msg;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type k = t; msg == null && k != null && k != typeof(MonoBehaviour); k = k.BaseType)
				foreach (MethodInfo mi in k.GetMethods(flags))
					if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.ContainsGenericParameters)
					{
						msg = new Message { method = mi, takesArg = mi.GetParameters().Length == 1 };
						break;
					}
			byName[(t, name)] = msg;
			return msg;
		}
	}

	internal static class Engine
	{
		// ---- registry of live scene objects ----
		internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
		internal static readonly List<GameObject> assetRoots = new List<GameObject>();
		internal static readonly List<ScriptableObject> scriptables = new List<ScriptableObject>();
		static readonly Dictionary<Type, List<Component>> byType = new Dictionary<Type, List<Component>>();
		static readonly Dictionary<Type, List<Component>[]> queryCache = new Dictionary<Type, List<Component>[]>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> updaters = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> fixedUpdaters = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();

		// ---- scheduling ----
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
		static double fixedAccumulator;
		const double Epsilon = 1e-6;

		// ---- scenes ----
		internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static int activeScene = -1;
		static int pendingLoad = -1;
		internal static bool building;   // during a scene's build callback new scripts get no Awake/OnEnable yet

		sealed class InvokeEntry
		{
			internal MonoBehaviour owner;
			internal string name;
			internal Messages.Message method;
			internal double at;
			internal float repeat;
			internal bool cancelled;
		}

		internal static void Register(Component c)
		{
			Type t = c.GetType();
			if (!byType.TryGetValue(t, out var list))
			{
				list = new List<Component>();
				byType[t] = list;
				queryCache.Clear();
			}
			list.Add(c);
			if (c is MonoBehaviour b)
			{
				behaviours.Add(b);
				if (b.msgs.update != null)
					updaters.Add(b);
				if (b.msgs.fixedUpdate != null)
					fixedUpdaters.Add(b);
			}
		}

		internal static void Unregister(Component c)
		{
			if (byType.TryGetValue(c.GetType(), out var list))
				list.Remove(c);
			if (c is MonoBehaviour b)
			{
				behaviours.Remove(b);
				if (b.msgs.update != null)
					updaters.Remove(b);
				if (b.msgs.fixedUpdate != null)
					fixedUpdaters.Remove(b);
			}
		}

		/// <summary>Moves a hierarchy in or out of the asset (prefab) world.</summary>
		internal static void SetAsset(GameObject root, bool asset)
		{
			var all = new List<GameObject>();
			root.CollectHierarchy(all);
			foreach (GameObject go in all)
			{
				if (go.isAsset == asset)
					continue;
				go.isAsset = asset;
				if (asset)
					sceneObjects.Remove(go);
				else
					sceneObjects.Add(go);
				foreach (Component c in go.components)
					if (asset)
						Unregister(c);
					else
						Register(c);
			}
		}

		/// <summary>Live components (or GameObjects / ScriptableObjects) of type T on active scene objects.</summary>
		internal static List<T> FindLive<T>(bool firstOnly) where T : Object
		{
			var result = new List<T>();
			Type want = typeof(T);
			if (typeof(Component).IsAssignableFrom(want))
			{
				if (!queryCache.TryGetValue(want, out var lists))
				{
					var matching = new List<List<Component>>();
					foreach (var kv in byType)
						if (want.IsAssignableFrom(kv.Key))
							matching.Add(kv.Value);
					lists = matching.ToArray();
					queryCache[want] = lists;
				}
				foreach (List<Component> list in lists)
					foreach (Component c in list)
						if (!c.destroyed && c.m_GameObject.activeInHierarchy)
						{
							result.Add((T)(Object)c);
							if (firstOnly)
								return result;
						}
			}
			else if (want == typeof(GameObject))
			{
				foreach (GameObject go in sceneObjects)
					if (go.activeInHierarchy)
						result.Add((T)(Object)go);
			}
			else
			{
				foreach (ScriptableObject so in scriptables)
					if (so is T found)
						result.Add(found);
			}
			return result;
		}

		/// <summary>Every object of type T, assets and inactive ones included.</summary>
		internal static T[] FindAll<T>() where T : Object
		{
			var result = new List<T>();
			var all = new List<GameObject>(sceneObjects);
			foreach (GameObject root in assetRoots)
				if (!root.destroyed)
					root.CollectHierarchy(all);
			foreach (GameObject go in all)
			{
				if (go is T g)
					result.Add(g);
				foreach (Component c in go.components)
					if (c is T found)
						result.Add(found);
			}
			foreach (ScriptableObject so in scriptables)
				if (so is T found)
					result.Add(found);
			return result.ToArray();
		}

		// ---- messages ----

		internal static void Call(MonoBehaviour b, Messages.Message m, object arg)
		{
			if (m == null)
				return;
			try
			{
				// Any message that returns an IEnumerator is started as a coroutine in this stub,
				// including Update and FixedUpdate. Unity does this for Start and for event
				// messages such as OnCollisionEnter, but reports an error when Update returns one.
				object r = m.method.Invoke(b, m.takesArg ? new[] { arg } : null);
				if (r is IEnumerator routine)
					b.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}

		/// <summary>Sends a message to every script of an active object in the scenes.</summary>
		internal static void Broadcast(string name, object arg)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.destroyed && b.awoken && b.m_GameObject.activeInHierarchy)
					Call(b, Messages.Find(b.GetType(), name), arg);
		}

		/// <summary>Awake (once) then OnEnable (if enabled) for a script whose object is active.</summary>
		internal static void Wake(MonoBehaviour b)
		{
			if (b.destroyed || b.m_GameObject.isAsset || (building && !b.awoken) || !b.m_GameObject.activeInHierarchy)
				return;
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, b.msgs.awake, null);
			}
			if (b.m_Enabled && !b.running && !b.destroyed && b.m_GameObject.activeInHierarchy)
			{
				b.running = true;
				if (!b.started)
					pendingStart.Add(b);
				Call(b, b.msgs.onEnable, null);
			}
		}

		/// <summary>OnDisable (if enabled before) and the end of the script's coroutines.</summary>
		static void Sleep(MonoBehaviour b)
		{
			StopCoroutines(b);
			if (b.running)
			{
				b.running = false;
				Call(b, b.msgs.onDisable, null);
			}
		}

		/// <summary>The object's active-in-hierarchy state changed: wake or put to sleep the scripts of its active part; its joints take hold anew.</summary>
		internal static void ActivationChanged(GameObject go, bool active)
		{
			if (go.isAsset)
				return;
			var scripts = new List<MonoBehaviour>();
			CollectScripts(go, scripts, true);
			foreach (MonoBehaviour b in scripts)
				if (active)
					Wake(b);
				else
					Sleep(b);
			foreach (Joint2D j in go.GetComponentsInChildren<Joint2D>(true))
				j.held = false;
		}

		static void CollectScripts(GameObject go, List<MonoBehaviour> into, bool isRoot)
		{
			if (!isRoot && !go.activeSelf)
				return;
			foreach (Component c in go.components)
				if (c is MonoBehaviour b)
					into.Add(b);
			foreach (Transform child in go.transform.children)
				CollectScripts(child.m_GameObject, into, false);
		}

		// ---- destroy ----

		internal static void QueueDestroy(Object obj, float delay)
		{
			pendingDestroys.Add(new KeyValuePair<Object, double>(obj, Time.now + Math.Max(0f, delay)));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is null || obj.destroyed)
				return;
			if (obj is GameObject go)
				DestroyGameObject(go);
			else if (obj is Transform t)
				Debug.LogError("Destroying the transform component is not permitted: destroy the GameObject '" + t.name + "' instead.");
			else if (obj is Component c)
				DestroyComponent(c);
			else
			{
				obj.destroyed = true;
				if (obj is ScriptableObject so)
					scriptables.Remove(so);
			}
		}

		static void DestroyGameObject(GameObject root)
		{
			var all = new List<GameObject>();
			root.CollectHierarchy(all);
			if (!root.isAsset)
			{
				var scripts = new List<MonoBehaviour>();
				foreach (GameObject go in all)
					foreach (Component c in go.components)
						if (c is MonoBehaviour b)
							scripts.Add(b);
				foreach (MonoBehaviour b in scripts)
					if (!b.destroyed)
						Sleep(b);
				foreach (MonoBehaviour b in scripts)
					if (!b.destroyed && b.awoken)
						Call(b, b.msgs.onDestroy, null);
			}
			root.transform.LinkParent(null);
			// unregister while still alive: a destroyed object Equals every other destroyed one
			foreach (GameObject go in all)
			{
				if (!go.isAsset)
				{
					sceneObjects.Remove(go);
					foreach (Component c in go.components)
						Unregister(c);
				}
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
		}

		static void DestroyComponent(Component c)
		{
			GameObject go = c.m_GameObject;
			if (c is MonoBehaviour b && go is not null && !go.isAsset)
			{
				Sleep(b);
				if (b.awoken)
					Call(b, b.msgs.onDestroy, null);
			}
			if (go is not null)
			{
				go.components.Remove(c);
				if (!go.isAsset)
					Unregister(c);
			}
			c.destroyed = true;
		}

		static void ProcessDestroys()
		{
			for (int pass = 0; pass < 8 && pendingDestroys.Count > 0; pass++)
			{
				var due = new List<Object>();
				pendingDestroys.RemoveAll(p =>
				{
					if (p.Value > Time.now + Epsilon)
						return false;
					due.Add(p.Key);
					return true;
				});
				if (due.Count == 0)
					break;
				foreach (Object o in due)
					DestroyNow(o);
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine(owner, routine);
			coroutines.Add(co);
			(owner.routines ??= new List<Coroutine>()).Add(co);
			Advance(co);
			return co;
		}

		internal static void FinishCoroutine(Coroutine co)
		{
			if (co.done)
				return;
			co.done = true;
			co.owner.routines?.Remove(co);
		}

		internal static void StopCoroutines(MonoBehaviour b)
		{
			if (b.routines == null || b.routines.Count == 0)
				return;
			foreach (Coroutine co in b.routines.ToArray())
				FinishCoroutine(co);
		}

		/// <summary>Runs the coroutine up to its next yield (nested iterators run inline).</summary>
		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					FinishCoroutine(co);
					return;
				}
				if (co.done)
					return;
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0)
						FinishCoroutine(co);
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested)
				{
					co.stack.Push(nested);
					continue;
				}
				co.frame = Time.frameCount;
				co.waitFor = null;
				switch (y)
				{
					case WaitForSeconds w:
						co.wait = WaitKind.ScaledTime;
						co.until = Time.now + w.seconds;
						break;
					case WaitForSecondsRealtime r:
						co.wait = WaitKind.RealTime;
						co.until = Time.unscaledNow + r.waitTime;
						break;
					case WaitForEndOfFrame _:
						co.wait = WaitKind.EndOfFrame;
						break;
					case Coroutine other:
						co.wait = WaitKind.Coroutine;
						co.waitFor = other;
						break;
					default:
						co.wait = WaitKind.NextFrame;
						break;
				}
				return;
			}
		}

		static bool Ready(Coroutine co)
		{
			switch (co.wait)
			{
				case WaitKind.ScaledTime: return Time.frameCount > co.frame && Time.now + Epsilon >= co.until;
				case WaitKind.RealTime: return Time.frameCount > co.frame && Time.unscaledNow + Epsilon >= co.until;
				case WaitKind.Coroutine: return co.waitFor.done;
				case WaitKind.EndOfFrame: return false;
				default: return Time.frameCount > co.frame;
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done)
					continue;
				MonoBehaviour owner = co.owner;
				if (owner.destroyed || !owner.m_GameObject.activeInHierarchy)
				{
					FinishCoroutine(co);
					continue;
				}
				if (endOfFrame ? co.wait == WaitKind.EndOfFrame : Ready(co))
					Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour owner, string name, float time, float repeat)
		{
			Messages.Message m = Messages.Find(owner.GetType(), name);
			if (m == null || m.takesArg)
			{
				Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called.");
				return;
			}
			invokes.Add(new InvokeEntry { owner = owner, name = name, method = m, at = Time.now + time, repeat = repeat });
		}

		internal static void CancelInvokes(MonoBehaviour owner, string name)
		{
			foreach (InvokeEntry e in invokes)
				if (e.owner == owner && (name == null || e.name == name))
					e.cancelled = true;
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (e.cancelled || e.owner.destroyed)
				{
					e.cancelled = true;
					continue;
				}
				if (Time.now + Epsilon < e.at)
					continue;
				if (e.repeat > 0f)
					e.at = Math.Max(e.at + e.repeat, Time.now);
				else
					e.cancelled = true;
				Call(e.owner, e.method, null);
			}
			invokes.RemoveAll(e => e.cancelled);
		}

		// ---- the frame ----

		static void RunStarts()
		{
			for (int pass = 0; pass < 100 && pendingStart.Count > 0; pass++)
			{
				MonoBehaviour[] batch = pendingStart.ToArray();
				pendingStart.Clear();
				foreach (MonoBehaviour b in batch)
					if (!b.started && b.running && !b.destroyed)
					{
						b.started = true;
						Call(b, b.msgs.start, null);
					}
			}
		}

		internal static void Frame()
		{
			Time.BeginFrame();
			Input.BeginFrame();
			RunStarts();

			float step = Time.fixedDeltaTime;
			if (step > 0f)
			{
				fixedAccumulator += Time.frameDelta;
				while (fixedAccumulator + Epsilon >= step)
				{
					fixedAccumulator -= step;
					Time.inFixedStep = true;
					try
					{
						foreach (MonoBehaviour b in fixedUpdaters.ToArray())
							if (b.running && b.started && !b.destroyed)
								Call(b, b.msgs.fixedUpdate, null);
						Physics2D.Step(step);
					}
					catch (Exception e)
					{
						Debug.LogException(e);
					}
					finally
					{
						Time.inFixedStep = false;
					}
				}
			}

			foreach (MonoBehaviour b in updaters.ToArray())
				if (b.running && b.started && !b.destroyed)
					Call(b, b.msgs.update, null);

			RunCoroutines(false);
			RunInvokes();
			RunCoroutines(true);
			ProcessDestroys();

			if (pendingLoad >= 0)
			{
				int index = pendingLoad;
				pendingLoad = -1;
				LoadNow(index);
			}
		}

		// ---- scenes ----

		internal static void RequestLoad(int index)
		{
			if (index < 0 || index >= scenes.Count)
			{
				Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingLoad = index;
		}

		/// <summary>Single-mode load: unload everything not kept, build the scene, wake it, tell everyone.</summary>
		internal static void LoadNow(int index)
		{
			foreach (GameObject go in sceneObjects.ToArray())
				if (!go.destroyed && go.transform.parentRaw is null && !go.keepOnLoad)
					DestroyNow(go);
			activeScene = index;
			Time.levelLoadTime = Time.now;
			building = true;
			try
			{
				scenes[index].Value?.Invoke();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			finally
			{
				building = false;
			}
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.awoken)
					Wake(b);
			Broadcast("OnLevelWasLoaded", index);
		}

		internal static void Reset()
		{
			foreach (GameObject go in sceneObjects)
				MarkDestroyed(go);
			foreach (GameObject root in assetRoots)
			{
				var all = new List<GameObject>();
				root.CollectHierarchy(all);
				foreach (GameObject go in all)
					MarkDestroyed(go);
			}
			foreach (ScriptableObject so in scriptables)
				so.destroyed = true;
			sceneObjects.Clear();
			assetRoots.Clear();
			scriptables.Clear();
			byType.Clear();
			queryCache.Clear();
			behaviours.Clear();
			updaters.Clear();
			fixedUpdaters.Clear();
			pendingStart.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingDestroys.Clear();
			scenes.Clear();
			fixedAccumulator = 0;
			activeScene = -1;
			pendingLoad = -1;
			building = false;
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
		}
	}
}
