/*
 * Credits rewards picked up and then continues play. Coins and lives are added to the saved game
 * state, and a skin unlock goes to the SkinDB. Each grab, or nine seconds after the scene loaded,
 * schedules LoadNextLevel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RewardManager : MonoBehaviour
{
    public LevelManager levelManager;
    public SkinDB skinDb;

    public int testRewardCoins = 200;

    public float loadSceneTime = 1.0f;

    public void Update()
    {
        if (Time.timeSinceLevelLoad > 9)
        {
            StartCoroutine(LoadNextLevel());
            // Disabling the component stops Update, so the nine-second timeout starts the
            // coroutine only once.
            enabled = false;
        }
    }

    public IEnumerator LoadNextLevel()
    {
        yield return new WaitForSeconds(loadSceneTime);

        // After the delay, play continues from the checkpoint only when the rewarded-video flow
        // points back to gameplay.
        if (FlowSingleton.instance.rewardedVideoDestination == AfterVideoDestination.GamePlay)
        {
            levelManager.ContinueAfterCheckpointButton();
        }
    }

    internal void GrabbedSkin()
    {
        skinDb.UpdateUnlockableData(0, 1);
        StartCoroutine(LoadNextLevel());

    }

    internal void GrabbedCoins()
    {
        var gameState = SaveLoadManager.Load(FlowSingleton.instance.saveId);
        gameState.coins += testRewardCoins;
        SaveLoadManager.Save(gameState, FlowSingleton.instance.saveId);
        StartCoroutine(LoadNextLevel());
    }

    internal void GrabbedHeart()
    {
        GameState gameState = SaveLoadManager.Load(FlowSingleton.instance.saveId);
        gameState.lives++;
        SaveLoadManager.Save(gameState, FlowSingleton.instance.saveId);
        StartCoroutine(LoadNextLevel());
    }
}
