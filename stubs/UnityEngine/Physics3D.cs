// Stand-in for the Unity engine: 3D rays and raycasts; only dead code uses them and no 3D collider exists, so nothing is ever hit.
using System;

namespace UnityEngine
{
	public struct Ray
	{
		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			float len = MathF.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z);
			this.direction = len > 1e-9f ? new Vector3(direction.x / len, direction.y / len, direction.z / len) : new Vector3(0f, 0f, 0f);
		}

		public Vector3 origin { get; set; }
		public Vector3 direction { get; set; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
	}

	public static class Physics
	{
		/// <summary>There are no 3D colliders in this stand-in, so no ray hits anything.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = default;
			return false;
		}
	}
}
