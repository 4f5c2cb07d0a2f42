/*
 * Stores each saved object as a JSON text file through System.Text.Json, one file per path; the
 * three Save and three Load methods only fix the type and share Write and Read.
 */
using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Writes each object as JSON to its own file; a missing file reads as null.
/// </summary>
public class JsonSaverLoader : ISaverLoader
{
	/// <summary>
	/// IncludeFields is needed because PlayerGameData and UnlockableData keep their data in public
	/// fields, which System.Text.Json otherwise skips.
	/// </summary>
	static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

	public void Save(GameState gameState, string path)
	{
		Write(gameState, path);
	}

	public void Save(PlayerGameData playerGameData, string path)
	{
		Write(playerGameData, path);
	}

	public void Save(UnlockableData unlockableData, string path)
	{
		Write(unlockableData, path);
	}

	public GameState LoadGameState(string path)
	{
		return Read<GameState>(path);
	}

	public UnlockableData LoadUnlockableData(string path)
	{
		return Read<UnlockableData>(path);
	}

	public PlayerGameData LoadPlayerGameData(string path)
	{
		return Read<PlayerGameData>(path);
	}

	static void Write<T>(T data, string path)
	{
		// WriteAllText replaces any earlier file at path as a whole.
		File.WriteAllText(path, JsonSerializer.Serialize(data, options));
	}

	static T Read<T>(string path) where T : class
	{
		// Only a missing file gives null; a file holding invalid JSON makes Deserialize throw a
		// JsonException.
		if (!File.Exists(path))
			return null;
		return JsonSerializer.Deserialize<T>(File.ReadAllText(path), options);
	}
}
