/*
 * Keeps one persistent object that carries game-flow state between scenes. The first instance to
 * wake survives scene loads and loads the saved player data, and any later copy destroys itself.
 * Static helpers read that instance's stored ad timestamps to work out when the next video becomes
 * available. Buff-selection state is also reset here once a choice is made.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class FlowSingleton : MonoBehaviour 
{
    public bool loadedGame;
    public int saveId;
    public static FlowSingleton instance;
    public GameState gameState;
    public PlayerGameData playerData;
    public int lastScene;
    public AfterVideoDestination rewardedVideoDestination;
    public ChangeSkinDestination changeSkinDestination;
    public bool buffsComputed;
    public AvailableBuff[] computedBuffs;
    public bool buffSelected;
    public BuffType selectedBuffType;



    [Header("Bosses")]
    public bool bossTesting;
    public int bossId;

    void Awake()
    {
        Singleton();
    }

    void OnLevelWasLoaded(int level)
    {
        Time.timeScale = 1;
    }

    void Singleton()
    {
        // Every static member reaches its data through instance, so calling one before any Awake
        // has run throws a null reference.
        if(FlowSingleton.instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
            playerData = SaveLoadManager.LoadPlayerData();


            saveId = 1;
        }
        else if(FlowSingleton.instance != this)
        {
            Destroy(gameObject);
        }
    }

    internal static DateTime GetTimeForNextVideo(int timeinSeconds)
    {
        // With no stored timestamp, this returns a time 10,000,000 seconds (about 115 days) before
        // now, so the next video counts as already due.
        if(string.IsNullOrEmpty(instance.playerData.lastVideoAd))
        {
            return DateTime.Now.AddSeconds(-10000000);
        }
        // Convert.ToDateTime parses the stored string with the current culture, and a malformed
        // value throws a FormatException.
        return Convert.ToDateTime(instance.playerData.lastVideoAd).AddSeconds(timeinSeconds);
    }

    internal static DateTime GetTimeForNextSkinChangeVideo(int timeinSeconds)
    {
        if (string.IsNullOrEmpty(instance.playerData.lastSkinChangeVideoAd))
        {
            return DateTime.Now.AddSeconds(-10000000);
        }
        return Convert.ToDateTime(instance.playerData.lastSkinChangeVideoAd).AddSeconds(timeinSeconds);
    }

    internal static DateTime GetTimeForNextExtraLifeVideo(int timeinSeconds)
    {
        if (string.IsNullOrEmpty(instance.playerData.lastExtraLifeVideoAd))
        {
            return DateTime.Now.AddSeconds(-10000000);
        }
        return Convert.ToDateTime(instance.playerData.lastExtraLifeVideoAd).AddSeconds(timeinSeconds);
    }

    public static void UpdateSingletonAfterChoosingBuff(BuffType type)
    {
        instance.buffSelected = true;
        instance.selectedBuffType = type;

        // Clearing the computed buffs makes the next computation build them again instead of
        // reusing the old array.
        instance.buffsComputed = false;
        instance.computedBuffs = null;
    }

    public void UpdatePlayerData()
    {
        playerData = SaveLoadManager.LoadPlayerData();
    }

}
