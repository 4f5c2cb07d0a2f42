using System;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

// Drives the example host as a player would: a fresh data folder, typed commands, what is printed and shown.
public static class Play
{
	static readonly StringBuilder output = new StringBuilder();
	static string dir;
	static int lastSeed;
	static string madeDir; // the temp folder Start made last, removed by the next Start

	public static void Start(int seed = 1, string dataDir = null)
	{
		if (madeDir != null && Directory.Exists(madeDir))
			Directory.Delete(madeDir, true);
		madeDir = dataDir == null ? Path.Combine(Path.GetTempPath(), "swipe-ball-tests", Guid.NewGuid().ToString("N")) : null;
		dir = dataDir ?? madeDir;
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		lastSeed = seed;
		output.Clear();
		EngineHost.Output = s => output.AppendLine(s);
		Advertisement.hostReady = true; // the ads service's answers outlive EngineHost.Reset
		Advertisement.hostAnswer = ShowResult.Finished;
		Host.Setup(seed);
	}

	public static void Restart()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		Host.Setup(lastSeed);
	}

	public static void Do(params string[] commands)
	{
		foreach (string c in commands)
			Host.Execute(c);
	}

	public static string Output { get { return output.ToString(); } }

	public static string DataDir { get { return dir; } }

	public static string Scene { get { return SceneManager.GetActiveScene().name; } }

	public static string Text(string objectName)
	{
		foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
		{
			if (t.gameObject.name == objectName && t.gameObject.activeInHierarchy)
				return t.text;
		}
		return null;
	}

	public static T Find<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}
}
