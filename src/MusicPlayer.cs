using UnityEngine;

// the music that plays through all the scenes; quieter while the game is paused
public class MusicPlayer : MonoBehaviour
{
    public static MusicPlayer instance;

    public AudioSource src;
    public float normalLevel = 1f;
    public float pauseLevel = 0.3f;

    void Awake()
    {
        Singleton();
    }

    void Singleton()
    {
        if (MusicPlayer.instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
            LevelManager.OnSceneExit += OnSceneExit;
        }
        else if (MusicPlayer.instance != this)
        {
            Destroy(gameObject);
        }
    }

    void OnDestroy()
    {
        LevelManager.OnSceneExit -= OnSceneExit;
    }

    // leaving the game scene ends its pause menu, so the music goes back to its normal level
    void OnSceneExit()
    {
        SetNormalLevel();
    }

    public void SetNormalLevel()
    {
        src.volume = normalLevel;
    }

    public void SetPauseLevel()
    {
        src.volume = pauseLevel;
    }
}
