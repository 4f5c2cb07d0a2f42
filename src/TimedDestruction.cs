/*
 * Destroys its own game object timeToDestroy seconds after Start runs.
 */
using UnityEngine;

public class TimedDestruction : MonoBehaviour
{
    public float timeToDestroy;

    void Start()
    {
        Destroy(gameObject, timeToDestroy);
    }
}
