/*
 * Holds one save slot's run data. The parameterless constructor gives a new game's values. The
 * copy constructor clones another state, arrays included, so changes to the copy leave the source
 * alone.
 */
using System;
using UnityEngine;

/// <summary>
/// The state a run resumes from, one per save slot.
/// </summary>
[Serializable]
public class GameState
{
	public int saveId;
	public int lives;
	public int coins;
	public int height;
	public int reachedCheckpoints;
	public int maxGameRunHeight;
	public float accumulativeGameRunTime;
	public int usedLives;
	public bool isHeightNewRecord;
	public int tickets;
	public bool[] activeBottomBars;
	public int[] unlockedItemsRank;
	// indices of unlocked items, the rest padded with -1
	public int[] unlockedItems;

	// a new game's start
	public GameState()
	{
		lives = 3;
		// There is one rank entry and one unlock entry for each DoubleTapItem value.
		int itemCount = Enum.GetValues(typeof(DoubleTapItem)).Length;
		activeBottomBars = new bool[15];
		unlockedItemsRank = new int[itemCount];
		unlockedItems = new int[itemCount];
		for (int i = 0; i < itemCount; i++)
		{
			// -1 marks an empty entry, because 0 is a valid item index.
			unlockedItems[i] = -1;
		}
	}

	public GameState(GameState other)
	{
		saveId = other.saveId;
		lives = other.lives;
		coins = other.coins;
		height = other.height;
		reachedCheckpoints = other.reachedCheckpoints;
		maxGameRunHeight = other.maxGameRunHeight;
		accumulativeGameRunTime = other.accumulativeGameRunTime;
		usedLives = other.usedLives;
		isHeightNewRecord = other.isHeightNewRecord;
		tickets = other.tickets;
		// other and its three arrays must be non-null, or this throws; Clone of a bool or int
		// array yields independent values.
		activeBottomBars = (bool[])other.activeBottomBars.Clone();
		unlockedItemsRank = (int[])other.unlockedItemsRank.Clone();
		unlockedItems = (int[])other.unlockedItems.Clone();
	}
}
