/*
 * A trigger area that sets off other elements (mines, trackers, spike guns, maces, a boss) when the
 * ball enters it. In OneTimeOnly mode it fires once until re-armed: by clearing used, or by its
 * pooled element going back to the pool.
 */
using UnityEngine;

public class ExternalTrigger : MonoBehaviour
{
    public bool used;
    public TriggerMode mode;
    public int triggerId;

    /// <summary>
    /// Each must be a component implementing ITriggerable.
    /// </summary>
    public MonoBehaviour[] targets;

    void OnDisable()
    {
        used = false;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (used || col.gameObject.tag != "Player")
            return;

        for (int i = 0; i < targets.Length; i++)
        {
            ITriggerable target = targets[i] as ITriggerable;
            if (target != null)
                target.OnExternalTriger(triggerId);
        }

        if (mode != TriggerMode.MultipleTimes)
            used = true;
    }
}
