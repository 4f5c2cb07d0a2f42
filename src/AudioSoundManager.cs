using UnityEngine;

// plays the game's short sounds by id; one shots are not affected by Time.timeScale, so they also play in pause
public class AudioSoundManager : MonoBehaviour
{
    public static AudioSoundManager instance;

    public AudioSource src;
    public AudioClip[] clips; // one clip for each AudioId, in the order of the enum

    void Awake()
    {
        Singleton();
    }

    void Singleton()
    {
        if (AudioSoundManager.instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (AudioSoundManager.instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void Play(AudioId id)
    {
        src.PlayOneShot(clips[(int)id]);
    }
}
