using UnityEngine;

// game settings seen by the ball; the pause flag is the one GameManager keeps
public class SettingsController : MonoBehaviour
{
    public bool pause
    {
        get { return GameManager.instance.pause; }
    }
}
