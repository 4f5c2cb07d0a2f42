// Stand-in for the Unity engine: Camera (orthographic screen/world mapping) and Screen
using System;

namespace UnityEngine
{
	public sealed class Screen
	{
		public static int width { get; internal set; } = 720;
		public static int height { get; internal set; } = 1280;

		internal static void Reset()
		{
			width = 720;
			height = 1280;
		}
	}

	public sealed class Camera : Behaviour
	{
		public bool orthographic { get; set; } = true;
		/// <summary>Half the view height in world units.</summary>
		public float orthographicSize { get; set; } = 5f;
		/// <summary>The viewport on the screen, in 0..1 units.</summary>
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public Color backgroundColor { get; set; }

		public int pixelWidth { get { return (int)Math.Round(Screen.width * rect.width); } }
		public int pixelHeight { get { return (int)Math.Round(Screen.height * rect.height); } }

		/// <summary>The enabled camera tagged "MainCamera" on an active object.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in Engine.FindLive<Camera>(false))
					if (c.enabled && c.gameObject.tag == "MainCamera")
						return c;
				return null;
			}
		}

		/// <summary>Screen pixels to world (the view is orthographic; z is the distance in front of the camera).</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Rect r = rect;
			float pw = Math.Max(1, pixelWidth), ph = Math.Max(1, pixelHeight);
			float vx = (position.x - r.x * Screen.width) / pw * 2f - 1f;
			float vy = (position.y - r.y * Screen.height) / ph * 2f - 1f;
			float halfHeight = orthographicSize, halfWidth = orthographicSize * pw / ph;
			Transform t = transform;
			return t.position + t.rotation * new Vector3(vx * halfWidth, vy * halfHeight, position.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), transform.forward);
		}
	}
}
