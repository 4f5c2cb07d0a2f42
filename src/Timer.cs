/*
 * A serializable cooldown value. SetTime records a start time, CheckTimer reports once timer
 * seconds have passed while the active flag matches the state asked for, and FillAmount gives the
 * progress from 0 to 1.
 */
using UnityEngine;

[System.Serializable]
public struct Timer
{
    public float timer; //set from inspector
    public bool active; //set from inspector
    private float lastTime;

    public Timer(float timer, float lastTime= 0f, bool active = false)
    {
        this.timer = timer;
        this.lastTime = lastTime;
        this.active = active;
    }


    public void SetTime(float timeModifier = 0f, bool active = true)
    {
        lastTime = Time.timeSinceLevelLoad + timeModifier;
        this.active = active;
    }

    /// <summary>
    /// For example, with timer 5 and SetTime called at t=10, this returns true after t=15, provided
    /// active equals checkForTrue.
    /// </summary>
    public bool CheckTimer(bool checkForTrue = true)
    {
        return active == checkForTrue && Time.timeSinceLevelLoad > timer + lastTime;
    }

    public void SetActive(bool active = true)
    {
        this.active = active;
    }

    /// <summary>
    /// With that same setup, this returns 0.5 at t=12.5 and stays clamped at 1 after t=15.
    /// </summary>
    public float FillAmount()
    {
        return Mathf.Clamp((Time.timeSinceLevelLoad - lastTime) / (timer), 0f, 1f);
    }
    public override string ToString()
    {
        
        return "active: " + active + "  timer: " + timer + "   lastTime: " + lastTime;
    }
}
