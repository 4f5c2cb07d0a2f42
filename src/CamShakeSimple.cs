/*
 * Shakes mainCamera by moving it a random offset of up to shakeAmt on each axis every 0.01 s for a
 * set duration. Each DoShake call adds its own repeating jitter, raises shakersCount and schedules
 * one StopShaking. The newest call's amount is used. Only when the count returns to zero are all
 * the jitters cancelled and the camera reset to local zero.
 */
using UnityEngine;

public class CamShakeSimple : MonoBehaviour
{
  public float shakeAmt;
  public Camera mainCamera;
	public int shakersCount;

	public float shakeLimit;
	
	
	public float testMaxDeviation;
	
	void OnCollisionEnter2D(Collision2D coll)
	{
	}

	public void DoShake(Collision2D coll, float duration, float shakeAmount = 0.0025f)
	{
		// Amount scales with impact speed: a relative speed of 10 with the default 0.0025 gives
		// 0.025.
		shakeAmt = coll.relativeVelocity.magnitude * shakeAmount; // the higher you set the mag multiplier, the more blurry it'll end up
		InvokeRepeating("CameraShake", 0.0001f, 0.01f);
		shakersCount++;
		Invoke("StopShaking", duration);
	}

	public void DoShake(float duration, float shakeAmount = 0.0025f)
	{
		shakeAmt = shakeAmount; // the higher you set the mag multiplier, the more blurry it'll end up
		InvokeRepeating("CameraShake", 0.0001f, 0.01f);
		shakersCount++;
		Invoke("StopShaking", duration);
	}

  void CameraShake()
  {
    if (shakeAmt > 0)
      {
      Vector3 camPos = mainCamera.transform.position;
			
      float offsetY = Random.value * shakeAmt*2 - shakeAmt;
			if(offsetY > testMaxDeviation )
			{
				testMaxDeviation = offsetY;
			}
      camPos.y += offsetY;
			
      float offsetX = Random.value * shakeAmt*2 - shakeAmt;
			if(offsetX > testMaxDeviation )
			{
				testMaxDeviation = offsetX;
			}
      camPos.x += offsetX; 
			
      mainCamera.transform.position = camPos;
      }
  }

	void StopShaking()
	{
		shakersCount--;
		if(shakersCount == 0)
		{
			CancelInvoke("CameraShake");
			mainCamera.transform.localPosition = Vector3.zero;
		} 
	}
}
