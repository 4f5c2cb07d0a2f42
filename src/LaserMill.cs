/*
 * A rotating laser. Each physics step turns the object about Z and raycasts along its up axis,
 * starting distanceToInstantiate ahead. The hit point, or the end of laserRange, is used to place
 * the pointer, stretch a box collider along the beam and draw a three-point line with randomly
 * picked colours. allowDamageTimer gates DoDamage, which pushes the ball away from a hit point and
 * resets the timer.
 */
using UnityEngine;

public class LaserMill : MonoBehaviour 
{
	public Transform colTrans;
	public BoxCollider2D col;
	public float rotationSpeed;
	public float distanceToInstantiate = 2f;
	public float laserRange = 15f;
	Vector2 laserHitPoint;
	Vector3 vectorZ = new Vector3(0, 0, 1);
	public float force = 20f;
	public LayerMask laserHitMask;

	public GameObject laserPointer;

	public Timer allowDamageTimer;

	public LineRenderer lineRend;
	const int LaserPoints = 3;
	Vector3[] lineRendPositions;
	public Color[] colors = new Color[LaserPoints];
	GradientColorKey[] gradientColors = new GradientColorKey[]{new GradientColorKey(Color.white, 0), new GradientColorKey(Color.white, 0.5f), new GradientColorKey(Color.white, 1)};
	GradientAlphaKey[] gradientAlphas = new GradientAlphaKey[]{new GradientAlphaKey(1, 0), new GradientAlphaKey(1, 0.5f), new GradientAlphaKey(1, 1)};

	public SelfShaker shaker;

  void Start ()
  {
		lineRendPositions = new Vector3[LaserPoints];
  }
	
	void FixedUpdate ()
	{
		// rotationSpeed is in degrees per second, since it is scaled by the fixed step.
		transform.Rotate (vectorZ * Time.fixedDeltaTime * rotationSpeed);	
		CastRay ();
		PlacePointerOnHitPoint ();

		if (!allowDamageTimer.CheckTimer(true)) 
		{
				allowDamageTimer.SetActive (true);
		}

	}

	void PlacePointerOnHitPoint()
	{
		laserPointer.transform.position = new Vector3 (laserHitPoint.x, laserHitPoint.y, 0);
	}

	void CastRay()
	{
		// transform.up is a unit vector, so the beam starts exactly distanceToInstantiate units
		// ahead along it.
		Vector2 distanceStartOrigin = transform.position + transform.up * distanceToInstantiate;

		Ray2D ray = new Ray2D (distanceStartOrigin, transform.up);

		RaycastHit2D hit = Physics2D.Raycast (distanceStartOrigin, transform.up, laserRange, laserHitMask);
		Collider2D hitCol = hit.collider;


		if(hitCol != null)
		{
			laserHitPoint = hit.point;
			// The collider covers the beam up to the hit, so its centre sits at half the hit
			// distance.
			PositionCollider (hit.distance / 2f);
		}
		else
		{
			laserHitPoint = ray.GetPoint(laserRange);
			PositionCollider (laserRange / 2f);
		}
		DrawRay (distanceStartOrigin);
	}

	void PositionCollider(float yOffset)
	{
		// Offset and size are in local units, so world lengths are divided by the Y scale: a
		// 6-unit beam on a mill scaled 2 gives offset 1.5 and height 3.
		col.offset = new Vector2 (0f, yOffset/transform.localScale.y);
		col.size = new Vector2 (0.8f, yOffset * 2f/transform.localScale.y);
	}

	void DrawRay(Vector3 origin)
	{
		lineRendPositions [0] = origin;
		lineRendPositions [1] = (origin + new Vector3 (laserHitPoint.x, laserHitPoint.y)) / 2f;
		lineRendPositions [2] = laserHitPoint;

		// Each key takes one of the colours at random every step, so the beam flickers; colors
		// needs at least three entries.
		gradientColors [0] = new GradientColorKey (colors [Random.Range (0, LaserPoints)], 0);
		gradientColors [1] = new GradientColorKey (colors [Random.Range (0, LaserPoints)], 0.5f);
		gradientColors [2] = new GradientColorKey (colors [Random.Range (0, LaserPoints)], 1);


		// colorGradient returns a copy, so the edited gradient must be assigned back for the
		// change to show.
		Gradient gradient = lineRend.colorGradient;
		gradient.alphaKeys = gradientAlphas;
		gradient.colorKeys = gradientColors;
		lineRend.colorGradient = gradient;

		lineRend.SetPositions (lineRendPositions);
		Debug.Log (lineRend.colorGradient.Evaluate (0.25f));
	}

	void DoDamage(Vector3 hitPoint)
	{
		if (!allowDamageTimer.active) 
		{
			return;
		}
		allowDamageTimer.SetTime (0f);
    // The impulse has magnitude force and points from the hit point toward the ball.
    Ball.instance.rb.AddForce(((Ball.instance.transform.position - hitPoint).normalized)*force, ForceMode2D.Impulse);
		ShakeManager.instance.Shake (ShakeOrigin.LaserHit);

		print ("BOOM");
	}
}
