/*
 * Draws editor-only gizmos in the chosen colour: a wire box of size (x, y), centred at the
 * object's position shifted by xOffset and yOffset, and a wire sphere of the given radius around
 * the position.
 */
using UnityEngine;

	public class Drawer : MonoBehaviour
	{
		public float radius;
		public float x;
		public float y;
		public float xOffset;
		public float yOffset;
		public Color color = Color.white;

		 public void OnDrawGizmos()
		{
			Gizmos.color = color;
			Gizmos.DrawWireCube(new Vector3(transform.position.x + xOffset, transform.position.y+yOffset), new Vector3(x, y));
			Gizmos.DrawWireSphere(transform.position, radius);
		}
	}
