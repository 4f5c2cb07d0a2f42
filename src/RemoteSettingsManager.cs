/*
 * Keeps one copy alive across scene loads: the first instance to wake becomes instance and is kept
 * by DontDestroyOnLoad, and any later copy destroys its own GameObject, so its inspector values
 * are never used.
 */
using UnityEngine;

// game settings read by the game scenes; the values are the ones set on this component in the first scene
public class RemoteSettingsManager : MonoBehaviour
{
    public static RemoteSettingsManager instance;

    [Header("Stage Timing")]
    public int firstBossTime;
    public float timeEquationAFactor;
    public float rewardPatternTimeFactor;
    public float videoPatternTimeFactor;

    [Header("Special Patterns")]
    public float checkpointProb;
    public float rewardProb;
    public float videoProb;
    public float probDelta;
    public int minStageToVideo;

    [Header("Experience")]
    public int patternSelectorRange = 6;
    public float expCap;
    public float expRate1;
    public float expRate2;

    [Header("Videos")]
    public int minSecondsBetweenGameVideos = 200;
    public int skinChangeVideo;

    [Header("Coins")]
    public int baseCoinInGameReward = 100;
    public int baseCoinBuff;
    public int baseCoinVideoReward;

    void Awake()
    {
        Singleton();
    }

    void Singleton()
    {
        // The == null test uses Unity's null check, so an instance that has been destroyed counts
        // as none and the new copy takes over.
        if (RemoteSettingsManager.instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (RemoteSettingsManager.instance != this)
        {
            Destroy(gameObject);
        }
    }
}
