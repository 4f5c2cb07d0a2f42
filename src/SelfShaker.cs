/*
 * Jitters its own transform around the position it had when Shake was called, clamped to
 * maxDeviation on each axis, until duration seconds pass. With incremental set, the jitter amount
 * grows linearly from zero to amount over the duration instead of staying fixed.
 */
using UnityEngine;

public class SelfShaker : MonoBehaviour
{
  //Shake Settings 
	bool shake;
	public bool shakeFromAwake;
	public bool incremental;
  public float duration = 0.5f;
  public float amount = 0.05f;
  public float maxDeviation = 0.7f;

	Vector3 initialPosition;
	float lerpingAmount;
	float startTime;

	void OnEnable()
	{
		shake = shakeFromAwake;
	}

  public void Shake()
  {
    startTime = Time.timeSinceLevelLoad;
    initialPosition = transform.position;
    shake = true;
  }

	public bool IsShaking()
	{
		return shake;
	}

  void Update()
  {
		if(incremental)
		{
    	lerpingAmount = Easing.Linear(Time.timeSinceLevelLoad - startTime, 0f, amount, duration);
		}
		else
		{
			lerpingAmount = amount;
		}
    if (shake)
    {
      // Offsets add to the current position, not the start, so the object wanders randomly inside
      // the clamp box.
      Vector3 targetPosition = transform.position;

      float offsetY = Random.value * lerpingAmount * 2f - lerpingAmount;
      targetPosition.y += offsetY;
      targetPosition.y = Mathf.Clamp(targetPosition.y, initialPosition.y - maxDeviation, initialPosition.y + maxDeviation);

      float offsetX = Random.value * lerpingAmount * 2f - lerpingAmount;
      targetPosition.x += offsetX;
      targetPosition.x = Mathf.Clamp(targetPosition.x, initialPosition.x - maxDeviation, initialPosition.x + maxDeviation);

      transform.position = targetPosition;

      if (Time.timeSinceLevelLoad > startTime + duration)
      {
        shake = false;
      }
    }
  }
}
