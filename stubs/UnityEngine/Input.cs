// Stand-in for the Unity engine: Input (touches and keys fed by the host, seen during one frame)
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public struct Touch
	{
		/// <summary>Screen pixels.</summary>
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52,
		Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
		N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Home = 278,
		Menu = 319
	}

	public sealed class Input
	{
		static List<Touch> queuedTouches = new List<Touch>();
		static List<Touch> frameTouches = new List<Touch>();
		static HashSet<KeyCode> queuedKeys = new HashSet<KeyCode>();
		static HashSet<KeyCode> frameKeys = new HashSet<KeyCode>();
		static Vector3 lastPointer;

		public static int touchCount { get { return frameTouches.Count; } }
		public static Touch GetTouch(int index) { return frameTouches[index]; }

		public static bool GetKeyDown(KeyCode key) { return frameKeys.Contains(key); }

		/// <summary>By key name: "n", "escape", "space", "0"...</summary>
		public static bool GetKeyDown(string name)
		{
			if (string.IsNullOrEmpty(name))
				return false;
			if (name.Length == 1 && char.IsDigit(name[0]))
				name = "Alpha" + name;
			// An unknown name gives false in this stub, unlike Unity, which throws an
			// ArgumentException. Names are parsed as KeyCode member names, so a Unity key name
			// such as "up" is not found.
			return Enum.TryParse(name, true, out KeyCode key) && frameKeys.Contains(key);
		}

		/// <summary>Button 0 goes down when a touch begins (touches stand in for the mouse).</summary>
		public static bool GetMouseButtonDown(int button)
		{
			if (button != 0)
				return false;
			foreach (Touch t in frameTouches)
				if (t.phase == TouchPhase.Began)
					return true;
			return false;
		}

		/// <summary>The position of the last touch seen, in screen pixels.</summary>
		public static Vector3 mousePosition { get { return lastPointer; } }

		/// <summary>The device lies still: no acceleration is simulated.</summary>
		public static Vector3 acceleration { get { return Vector3.zero; } }

		internal static void QueueTouch(Vector2 position, TouchPhase phase)
		{
			queuedTouches.Add(new Touch { position = position, phase = phase });
		}

		internal static void QueueKey(KeyCode key) { queuedKeys.Add(key); }

		internal static void BeginFrame()
		{
			var t = frameTouches;
			frameTouches = queuedTouches;
			queuedTouches = t;
			queuedTouches.Clear();
			var k = frameKeys;
			frameKeys = queuedKeys;
			queuedKeys = k;
			queuedKeys.Clear();
			if (frameTouches.Count > 0)
				lastPointer = frameTouches[frameTouches.Count - 1].position;
		}

		internal static void Reset()
		{
			queuedTouches.Clear();
			frameTouches.Clear();
			queuedKeys.Clear();
			frameKeys.Clear();
			lastPointer = Vector3.zero;
		}
	}
}
