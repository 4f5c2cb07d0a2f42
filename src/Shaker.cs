/*
 * A pooled camera shake. While active, every timeInterval seconds it moves mainCamera by a random
 * offset of up to shake on each axis, keeping it within maxDeviation of the camera's parent. After
 * duration it returns itself to the pool, and disabling resets the camera's local position to
 * zero.
 */
using UnityEngine;

public class Shaker : PooledObject
{
  public float shake;
  public Camera mainCamera;
  public float maxDeviation;
  float timeRunning;
	public float duration;
	float startTime;
	public float timeInterval =0.1f;

	void OnEnable()
	{
		startTime = Time.timeSinceLevelLoad;
	}

	void Update()
	{
		if(Time.timeSinceLevelLoad > timeRunning)
		{
			timeRunning = Time.timeSinceLevelLoad + timeInterval;
			CameraShake ();
		}
		if(Time.timeSinceLevelLoad > startTime + duration)
		{
			ReturnToPool ();
		}
	}

  public void OnDisable()
	{
		mainCamera.transform.localPosition = Vector3.zero;
	}

  void CameraShake()
  {
    if (shake > 0)
    {
      Vector3 camPos = mainCamera.transform.position;
      float offset = Random.value * shake*2 - shake;

      camPos.y += offset;
      // Clamping against the parent keeps repeated offsets from carrying the camera away.
      camPos.y = Mathf.Clamp(camPos.y, mainCamera.transform.parent.position.y - maxDeviation, mainCamera.transform.parent.position.y + maxDeviation);

      offset = Random.value * shake*2 - shake;
      camPos.x += offset;
      camPos.x = Mathf.Clamp(camPos.x, mainCamera.transform.parent.position.x - maxDeviation, mainCamera.transform.parent.position.x + maxDeviation);

      mainCamera.transform.position = camPos;
    }
  }

}
