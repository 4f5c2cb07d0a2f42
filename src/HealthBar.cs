/*
 * Animates a UI fill bar toward a target health of 0–100, one point per frame. Start sets the
 * current value to 0 and targets full health, so the bar fills up from empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour {

    public float speed;

    public Image bar;

    public int target;
    int current;
    const int maxHealth = 100;

    bool reachingTarget;
    void Start()
    {
        current = 0;
        SetTargetHealth(maxHealth);
    }

    public void SetTargetHealth(int targetHealth)
    {
        // Out-of-range requests are clamped, so -20 becomes 0 and 150 becomes 100. A target equal
        // to the current value stops any movement in progress.
        targetHealth = Mathf.Clamp(targetHealth, 0, maxHealth);
        if (targetHealth != current)
        {
            reachingTarget = true;
            target = targetHealth;
        }
        else
            reachingTarget = false;
    }

    void Update()
    {
        if (reachingTarget)
        {
            // Steps by exactly one point each frame whatever the gap, so going from 0 to 100 takes
            // 100 frames.
            current += target - current > 0 ? 1 : -1;
            bar.fillAmount = current/(float)maxHealth;

            if(current == target)
            {
                reachingTarget = false;
            }
        }
    }

   
}
