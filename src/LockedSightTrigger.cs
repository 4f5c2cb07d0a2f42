/*
 * A hidden trigger. On its first contact after each enable, it places a pooled LockedSight
 * sightOffset above the ball and launches its missile. The used flag ignores further contacts
 * until the object is enabled again.
 */
using UnityEngine;

public class LockedSightTrigger : MonoBehaviour {
  public SpriteRenderer rend;
  bool used;

  public LockedSight sightPrefab;
	public float sightOffset;

  void Start ()
  {
    rend.enabled = false;
  }
	
	void OnEnable()
	{
		used = false;
	}

  void OnTriggerEnter2D(Collider2D collision)
  {
    if (!used)
    {
			LockedSight sight = sightPrefab.GetPooledInstance<LockedSight> ();
			sight.transform.position = Ball.instance.transform.position + new Vector3 (0f, sightOffset, 0);
      used = true;

			sight.LaunchMissile ();
    }
  }

	void OnDrawGizmos()
	{
		Gizmos.color = new Color (1, 0, 0, 0.45f);
		Gizmos.DrawCube(this.transform.position, new Vector3(9f, 2f, 0));
	}
}
