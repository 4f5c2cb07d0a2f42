// Stand-in for the Unity engine: EngineHost, the host's handle on the stand-in (scenes, frames, input, prefabs, output)
using System;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static bool quitRequested;

		/// <summary>Where Debug.Log/LogWarning/LogError/print and the stand-in services print.</summary>
		public static Action<string> Output = Console.WriteLine;

		internal static void Write(string line) { Output?.Invoke(line); }

		/// <summary>Forgets every object (they read as destroyed), the scenes, time, input and the quit flag.</summary>
		public static void Reset()
		{
			Engine.Reset();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Forget();
			Screen.Reset();
			Physics2D.ResetState();
			Application.targetFrameRate = -1;
			quitRequested = false;
		}

		/// <summary>Adds a scene; its build index is the order of registration.</summary>
		public static void RegisterScene(string name, Action build)
		{
			Engine.scenes.Add(new System.Collections.Generic.KeyValuePair<string, Action>(name, build));
		}

		/// <summary>Loads build index 0 now: builds it and runs Awake/OnEnable.</summary>
		public static void Start()
		{
			if (Engine.scenes.Count == 0)
			{
				Debug.LogError("EngineHost.Start: no scene is registered.");
				return;
			}
			Engine.LoadNow(0);
		}

		/// <summary>One frame: 1/60 s of unscaled time, scaled by Time.timeScale.</summary>
		public static void Frame() { Engine.Frame(); }

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds * 60f);
			for (int i = 0; i < frames && !quitRequested; i++)
				Engine.Frame();
		}

		public static bool QuitRequested { get { return quitRequested; } }

		/// <summary>A touch seen by Input during the next Frame() only.</summary>
		public static void SetTouch(Vector2 screenPos, TouchPhase phase) { Input.QueueTouch(screenPos, phase); }

		/// <summary>Input.GetKeyDown(key) is true during the next Frame() only.</summary>
		public static void PressKey(KeyCode key) { Input.QueueKey(key); }

		public static void SendApplicationPause(bool paused) { Engine.Broadcast("OnApplicationPause", paused); }
		public static void SendApplicationFocus(bool focus) { Engine.Broadcast("OnApplicationFocus", focus); }

		/// <summary>An asset GameObject outside any scene: it, its children and components get no messages until instantiated.</summary>
		public static GameObject CreatePrefab(string name)
		{
			var go = new GameObject(name, true);
			Engine.assetRoots.Add(go);
			return go;
		}
	}
}
