// Stand-in for the Unity engine: Application, PlayerPrefs, Debug, Resources and ScriptableObject
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public sealed class Application
	{
		/// <summary>From the GAME_DATA_DIR environment variable (read each time), else LocalApplicationData/swipe-ball; created when asked for.</summary>
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir))
					dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "swipe-ball");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		/// <summary>
		/// Always "1.0" in this stub, where Unity returns the version set in the project's player
		/// settings.
		/// </summary>
		public static string version { get { return "1.0"; } }
		public static int targetFrameRate { get; set; } = -1;

		/// <summary>Ends the host's run (EngineHost.QuitRequested).</summary>
		public static void Quit() { EngineHost.quitRequested = true; }
	}

	/// <summary>Key/value store kept in a file under Application.persistentDataPath, saved on each change.</summary>
	public sealed class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, string> values;
		static string loadedFrom;

		static Dictionary<string, string> Store
		{
			get
			{
				string path = Path.Combine(Application.persistentDataPath, FileName);
				if (values == null || loadedFrom != path)
				{
					values = new Dictionary<string, string>();
					loadedFrom = path;
					if (File.Exists(path))
						foreach (string line in File.ReadAllLines(path))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0)
								values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
						}
				}
				return values;
			}
		}

		// values are kept with a type letter: "i:3", "f:0.5"
		static bool TryGet(string key, char type, out string value)
		{
			value = null;
			if (!Store.TryGetValue(key, out string stored) || stored.Length < 2 || stored[0] != type)
				return false;
			value = stored.Substring(2);
			return true;
		}

		static void Set(string key, char type, string value)
		{
			Store[key] = type + ":" + value;
			Save();
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return TryGet(key, 'i', out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return TryGet(key, 'f', out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
		public static bool HasKey(string key) { return Store.ContainsKey(key); }

		public static void Save()
		{
			var lines = new List<string>();
			foreach (var kv in Store)
				lines.Add(Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value));
			File.WriteAllLines(loadedFrom, lines);
		}

		internal static void Forget() { values = null; loadedFrom = null; }
	}

	/// <summary>Prints through EngineHost.Output.</summary>
	public sealed class Debug
	{
		public static void Log(object message) { EngineHost.Write(Text(message)); }
		public static void LogWarning(object message) { EngineHost.Write("Warning: " + Text(message)); }
		public static void LogError(object message) { EngineHost.Write("Error: " + Text(message)); }
		public static void LogException(Exception exception) { EngineHost.Write("Exception: " + exception); }

		/// <summary>Pauses the editor; there is no editor here.</summary>
		public static void Break() { }

		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
	}

	public sealed class Resources
	{
		/// <summary>Every object of the type, prefabs, inactive objects and ScriptableObjects included.</summary>
		public static T[] FindObjectsOfTypeAll<T>() where T : Object { return Engine.FindAll<T>(); }
	}

	public class ScriptableObject : Object
	{
		public ScriptableObject() { Engine.scriptables.Add(this); }

		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)Activator.CreateInstance(typeof(T), true);
		}
	}
}
