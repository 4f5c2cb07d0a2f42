using System;
using UnityEngine;

/// <summary>
/// Sets up the run in "Level 03" from the current save slot, and saves it at checkpoints, deaths and
/// game over.
/// </summary>
public class GameStateManager : MonoBehaviour
{
	public GameState gameState;

	GameManager gm;

	// Awake: GameManager, PatternManager and ItemsAndPowerUpsController read the run in their Start.
	void Awake()
	{
		gm = FindObjectOfType<GameManager>();
		FlowSingleton flow = FlowSingleton.instance;

		gameState = (flow.loadedGame ? SaveLoadManager.Load(flow.saveId) : null) ?? new GameState();
		gameState.saveId = flow.saveId;
		flow.gameState = gameState;

		gm.lives = gameState.lives;
		gm.coins = gameState.coins;
		gm.initialHeight = gameState.height;

		gm.skinDb.GenerateOrUpdateUnlockableData();
	}

	void Start()
	{
		BottomBarManager.instance.SetActiveBars(gameState.activeBottomBars);
	}

	// Saves the state the next stage starts from.
	public void SaveGameStateOnCheckpoint(int saveId)
	{
		GameState state = new GameState(gameState);
		state.saveId = saveId;
		state.reachedCheckpoints = gm.startingGameState.reachedCheckpoints + 1;
		state.height = gm.height;
		state.coins = gm.coins;
		state.lives = gm.lives;
		state.tickets += gm.sessionEarnedTickets;
		state.activeBottomBars = BottomBarManager.instance.GetActiveBars();
		state.maxGameRunHeight = Math.Max(gm.startingGameState.maxGameRunHeight, gm.height);
		state.accumulativeGameRunTime = gm.startingGameState.accumulativeGameRunTime + Time.timeSinceLevelLoad - gm.userStartTime;

		SaveLoadManager.Save(state, saveId);
		gameState = state;
		FlowSingleton.instance.gameState = state;
		FlowSingleton.instance.loadedGame = true;
	}

	// Saves the stage's starting state with the lives now left, so that continuing replays the stage.
	public void SaveGameStateOnDeath(GameState startingState)
	{
		GameState state = new GameState(startingState);
		state.lives = gm.lives;
		state.usedLives++;

		SaveLoadManager.Save(state, state.saveId);
		FlowSingleton.instance.gameState = state;
		FlowSingleton.instance.loadedGame = true;
	}

	public void DeleteSavedGame(int saveId)
	{
		SaveLoadManager.Delete(saveId);
	}
}
