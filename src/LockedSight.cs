/*
 * A pooled target marker. When enabled, it toggles its sprite every blinkFreq seconds, then hides
 * it after blinkTime seconds. LaunchMissile takes a pooled GuidedMissile, parents it to the
 * marker, places it at an offset chosen by RandomStartPos and launches it from there.
 */
using UnityEngine;

public class LockedSight : GameElement
{
  public SpriteRenderer rend;

	[Header("Missile")]
	public Vector2 missileStartPosition;
	public GuidedMissile missilePrefab;
	public float missileTime;
	GuidedMissile missile;

	[Header("Locked Sight")]
	public float blinkFreq = 0.2f;
	public float blinkTime = 3f;
	float blinkLastTime;
	float blinkFirstTime;
	bool blinkActive = true;


  void OnEnable()
  {
    rend.enabled = true;
		blinkActive = true;
		blinkFirstTime = Time.timeSinceLevelLoad;
	}

	public void LaunchMissile()
	{
		missile = missilePrefab.GetPooledInstance<GuidedMissile> ();
		Transform thisMissileTransform = missile.transform;
		thisMissileTransform.parent = transform;
		Vector2 randomPosition = RandomStartPos ();
		thisMissileTransform.localPosition = randomPosition;

		missile.Launch (missileTime, randomPosition);
	}

  Vector2 RandomStartPos()
  {
    Vector2 res = new Vector2();

    res.x = missileStartPosition.x;
    // X flips to negative when the marker is right of x = 4.5, and Y flips at random. With (3, 5),
    // a marker at x 6 starts its missile at (-3, 5) or (-3, -5).
    if(this.transform.position.x > 4.5f)
    {
      res.x *= -1;
    }

    res.y = missileStartPosition.y;
    if(Random.value > 0.5f)
    {
      res.y *= -1;
    }


    return res;
  }

  void Update()
  {
    Blink();
  }
  
  void Blink()
  {
		if(blinkActive)
		{
	    if(Time.timeSinceLevelLoad > blinkFreq + blinkLastTime)
	    {
	      blinkLastTime = Time.timeSinceLevelLoad;
	      rend.enabled = !rend.enabled;
	    }
			if(Time.timeSinceLevelLoad > blinkFirstTime + blinkTime)
			{
				blinkActive = false;
				rend.enabled = false;
			}
		}
  }
}
