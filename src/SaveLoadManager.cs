/*
 * Maps save slots and player files to paths and routes every read and write through one
 * ISaverLoader, here JsonSaverLoader. The buff methods load the current slot from disk, change it,
 * write it back and make it FlowSingleton's gameState, so changes held only in that gameState are
 * replaced. Skin selection and video times change FlowSingleton.playerData in place and save it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Saves under Application.persistentDataPath: one GameState per slot (gameState1.json, ...), the player
/// data (playerData.json) and the skins' unlock state (unlockableData.json).
/// </summary>
public static class SaveLoadManager
{
	/// <summary>
	/// Swapping this field changes the storage format for every method below.
	/// </summary>
	static ISaverLoader saverLoader = new JsonSaverLoader();

	static string FilePath(string fileName)
	{
		return Path.Combine(Application.persistentDataPath, fileName);
	}

	static string GameStatePath(int saveId)
	{
		return FilePath("gameState" + saveId + ".json");
	}

	public static GameState Load(int saveId)
	{
		return saverLoader.LoadGameState(GameStatePath(saveId));
	}

	public static void Save(GameState gameState, int saveId)
	{
		saverLoader.Save(gameState, GameStatePath(saveId));
	}

	public static void Delete(int saveId)
	{
		// File.Delete does nothing when the slot's file is missing.
		File.Delete(GameStatePath(saveId));
	}

	// any slot holds a saved game
	public static bool SavedGameExists()
	{
		return Directory.GetFiles(Application.persistentDataPath, "gameState*.json").Length > 0;
	}

	public static bool SlotOneEmpty()
	{
		return !File.Exists(GameStatePath(1));
	}

	// never null: fresh data when none is saved
	public static PlayerGameData LoadPlayerData()
	{
		return saverLoader.LoadPlayerGameData(FilePath("playerData.json")) ?? new PlayerGameData();
	}

	public static void SavePlayerData(PlayerGameData data)
	{
		saverLoader.Save(data, FilePath("playerData.json"));
	}

	// null until SkinDB generates it
	public static UnlockableData LoadUnlockableData()
	{
		return saverLoader.LoadUnlockableData(FilePath("unlockableData.json"));
	}

	public static void SaveUnlockableData(UnlockableData data)
	{
		saverLoader.Save(data, FilePath("unlockableData.json"));
	}

	public static bool IsThereANewSkin()
	{
		UnlockableData data = LoadUnlockableData();
		if (data == null)
			return false;
		return data.unlockableBallSkins.Any(s => !s.seenByPlayer) || data.unlockableTrailSkins.Any(s => !s.seenByPlayer)
			|| data.unlockableSparksSkins.Any(s => !s.seenByPlayer);
	}

	public static SkinIds GetPreviouslySelectedSkins()
	{
		return FlowSingleton.instance.playerData.selectedSkins;
	}

	public static void SelectSkins(int ballSkinId, int trailSkinId, int sparksSkinId)
	{
		PlayerGameData data = FlowSingleton.instance.playerData;
		data.selectedSkins = new SkinIds { ballSkinId = ballSkinId, trailSkinId = trailSkinId, sparksSkinId = sparksSkinId };
		SavePlayerData(data);
	}

	// Buffs: each changes the saved state of the current slot, which the next stage starts from.
	public static void SetBuffItem(int item)
	{
		ChangeCurrentGameState(state =>
		{
			// Rank rises by one and stops at MaxRank: rank 2 becomes 3, rank 3 stays 3.
			state.unlockedItemsRank[item] = Math.Min(state.unlockedItemsRank[item] + 1, ItemsManager.MaxRank);
			// A new item takes the first slot holding -1; if no slot holds -1, IndexOf gives -1
			// and the write throws IndexOutOfRangeException.
			if (Array.IndexOf(state.unlockedItems, item) < 0)
				state.unlockedItems[Array.IndexOf(state.unlockedItems, -1)] = item;
		});
	}

	// switches on free bars, bottom row first
	public static void SetExtraBottomBars(int count)
	{
		ChangeCurrentGameState(state =>
		{
			// Walks from the last index down: with bars [true, false, false] and count 1, only
			// index 2 is switched on; if fewer bars are free than count, the rest is dropped.
			for (int i = state.activeBottomBars.Length - 1; i >= 0 && count > 0; i--)
			{
				if (!state.activeBottomBars[i])
				{
					state.activeBottomBars[i] = true;
					count--;
				}
			}
		});
	}

	public static void UpdateInGameCoins(int coins)
	{
		ChangeCurrentGameState(state => state.coins += coins);
	}

	public static void SetExtraHeight(int height)
	{
		ChangeCurrentGameState(state => state.height += height);
	}

	public static void UpdateTickets(int tickets)
	{
		ChangeCurrentGameState(state => state.tickets += tickets);
	}

	static void ChangeCurrentGameState(Action<GameState> change)
	{
		int saveId = FlowSingleton.instance.saveId;
		// Reading the slot from disk means it must already have a saved file; a missing file gives
		// null and change then fails.
		GameState state = Load(saveId);
		change(state);
		Save(state, saveId);
		// Assigned last, so the in-memory state matches what was just written.
		FlowSingleton.instance.gameState = state;
	}

	public static void UpdateLastVideoTime()
	{
		// The round-trip "o" format keeps the local offset, so Convert.ToDateTime can read the
		// time back.
		FlowSingleton.instance.playerData.lastVideoAd = DateTime.Now.ToString("o");
		SavePlayerData(FlowSingleton.instance.playerData);
	}

	public static void UpdateLastSkinChangeVideoTime()
	{
		FlowSingleton.instance.playerData.lastSkinChangeVideoAd = DateTime.Now.ToString("o");
		SavePlayerData(FlowSingleton.instance.playerData);
	}
}
