// Stand-in for the Unity engine: renderers, assets, canvas, animator, gizmos (they hold what is set; nothing is drawn)
namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;

		public Material() { }
		public Material(Material source) { color = source.color; name = source.name; }
	}

	/// <summary>An image asset; the host makes a blank one with <c>new Sprite()</c>.</summary>
	public sealed class Sprite : Object
	{
		public Sprite() { }
	}

	public sealed class PhysicsMaterial2D : Object
	{
		public float bounciness;
		public float friction = 0.4f;

		public PhysicsMaterial2D() { }
		public PhysicsMaterial2D(string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		bool isEnabled = true;
		Material mat;

		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public Material sharedMaterial { get { return mat; } set { mat = value; } }
		/// <summary>
		/// Returns the same material as sharedMaterial. In Unity, reading material gives the
		/// renderer its own copy, so changes to it do not reach other renderers sharing the
		/// material.
		/// </summary>
		public Material material { get { return mat; } set { mat = value; } }
	}

	public sealed class SpriteRenderer : Renderer
	{
		Color tint = Color.white;
		Sprite image;

		public Color color { get { return tint; } set { tint = value; } }
		public Sprite sprite { get { return image; } set { image = value; } }
	}

	public sealed class TrailRenderer : Renderer
	{
		float trailTime = 5f;
		Gradient gradient = new Gradient();

		public float time { get { return trailTime; } set { trailTime = value; } }
		/// <summary>Like the engine, get and set copy the gradient.</summary>
		public Gradient colorGradient { get { return gradient.Copy(); } set { gradient = value == null ? new Gradient() : value.Copy(); } }
	}

	public sealed class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[2];
		float widthStart = 1f, widthEnd = 1f;
		Gradient gradient = new Gradient();

		public int positionCount
		{
			get { return points.Length; }
			set { var p = new Vector3[value < 0 ? 0 : value]; System.Array.Copy(points, p, System.Math.Min(points.Length, p.Length)); points = p; }
		}

		public void SetVertexCount(int count) { positionCount = count; }

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= points.Length) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
			points[index] = position;
		}

		public Vector3 GetPosition(int index) { return points[index]; }

		/// <summary>Sets the first positionCount points (the count does not change).</summary>
		public void SetPositions(Vector3[] positions)
		{
			System.Array.Copy(positions, points, System.Math.Min(positions.Length, points.Length));
		}

		public float startWidth { get { return widthStart; } set { widthStart = value; } }
		public float endWidth { get { return widthEnd; } set { widthEnd = value; } }
		public void SetWidth(float start, float end) { widthStart = start; widthEnd = end; }

		public Gradient colorGradient { get { return gradient.Copy(); } set { gradient = value == null ? new Gradient() : value.Copy(); } }
	}

	public enum RenderMode
	{
		ScreenSpaceOverlay = 0,
		ScreenSpaceCamera = 1,
		WorldSpace = 2
	}

	public sealed class Canvas : Behaviour
	{
		RenderMode mode = RenderMode.ScreenSpaceOverlay;

		public RenderMode renderMode { get { return mode; } set { mode = value; } }
	}

	/// <summary>Plays nothing.</summary>
	public class Animator : Behaviour
	{
		public void SetTrigger(string name) { }
	}

	/// <summary>Editor drawing; outside the editor nothing is drawn.</summary>
	public sealed class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public class GUI
	{
		public static bool changed { get; set; }
	}
}
