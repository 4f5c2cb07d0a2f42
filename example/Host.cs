using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

// The host's part: registers the scenes, loads build index 0, turns typed commands into frames,
// touches, keys and button presses.
public static class Host
{
	const string Usage = "commands: wait S | swipe X0 Y0 X1 Y1 | tap X Y | key NAME | click NAME | ad Finished|Skipped|Failed|NotReady | pause | focus | show";

	public static void Setup(int seed = 1)
	{
		EngineHost.Reset();
		UnityEngine.Random.InitState(seed);
		SetLayerMatrix();
		Assets.Create();
		EngineHost.RegisterScene("SplashScreen", MenuScenes.Splash);
		EngineHost.RegisterScene("_StartMenu", MenuScenes.StartMenu);
		EngineHost.RegisterScene("Load Menu", MenuScenes.LoadMenu);
		EngineHost.RegisterScene("Load Out", MenuScenes.LoadOut);
		EngineHost.RegisterScene("Level 03", GameScene.Build);
		EngineHost.RegisterScene("Buff Selection", MenuScenes.BuffSelection);
		EngineHost.RegisterScene("Change Skin", MenuScenes.ChangeSkin);
		EngineHost.RegisterScene("TryYourLuck", MenuScenes.TryYourLuck);
		EngineHost.Start();
	}

	// The project's layer collision matrix, as far as the game's layers need it.
	static void SetLayerMatrix()
	{
		// the ghost ball passes through obstacles, glass, enemies, projectiles, spikes and tiny balls
		foreach (int l in new[] { Layers.Obstacles, Layers.Glass, Layers.Enemy, Layers.Projectile, Layers.Spikes, Layers.TinyBalls })
			Physics2D.IgnoreLayerCollision(Layers.GhostBall, l);
		// layers that meet only a few others
		Only(Layers.BallOnly, Layers.Player, Layers.GhostBall);
		Only(Layers.PlayerOnlyObstacles, Layers.Player);
		Only(Layers.PatternDisplay, Layers.Player, Layers.GhostBall); // the pattern's ball trigger
		Only(Layers.Patterns, 0); // pattern tops and the boss intro trigger meet the camera's PatternManagerTrigger (Default layer)
		Only(Layers.StarGeneratorRepooler, Layers.StarGeneratorRepooler); // its repooler meets star generators only
		// the element recycler meets pooled elements only: not the ball, its items, the walls, bars, pattern
		// triggers, or the projectiles, spikes and tiny balls (pooled by their guns, it would destroy their pools)
		foreach (int l in new[] { Layers.Player, Layers.GhostBall, Layers.PlayerItems, Layers.ScreenWalls, Layers.TopWall, Layers.BottomBars, Layers.RePooler, Layers.Projectile, Layers.Spikes, Layers.TinyBalls })
			Physics2D.IgnoreLayerCollision(Layers.RePooler, l);
		// the ball's coin picker and force field, whose trigger messages reach the ball too: not the walls and bars, death zones or glass
		foreach (int l in new[] { Layers.BottomBars, Layers.ScreenWalls, Layers.TopWall, Layers.DeathZone, Layers.Glass })
			Physics2D.IgnoreLayerCollision(Layers.PlayerItems, l);
	}

	static void Only(int layer, params int[] others)
	{
		for (int l = 0; l < 32; l++)
		{
			if (System.Array.IndexOf(others, l) < 0)
				Physics2D.IgnoreLayerCollision(layer, l);
		}
	}

	public static void Execute(string line)
	{
		if (line == null) return;
		string[] a = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0 || a[0].StartsWith("#")) return;
		try
		{
			if (!Run(a)) Print(Usage);
		}
		catch (Exception e)
		{
			Print("error in '" + line.Trim() + "': " + e);
		}
	}

	static bool Run(string[] a)
	{
		float[] n;
		switch (a[0].ToLowerInvariant())
		{
			case "wait":
				if (!Numbers(a, 1, out n)) return false;
				EngineHost.Run(n[0]);
				return true;
			case "swipe":
				if (!Numbers(a, 4, out n)) return false;
				Touch(new Vector2(n[0], n[1]), new Vector2(n[2], n[3]));
				return true;
			case "tap":
				if (!Numbers(a, 2, out n)) return false;
				Touch(new Vector2(n[0], n[1]), new Vector2(n[0], n[1]));
				return true;
			case "key":
				KeyCode key;
				if (a.Length != 2 || !Enum.TryParse(a[1], true, out key) || !Enum.IsDefined(typeof(KeyCode), key)) return false;
				EngineHost.PressKey(key);
				EngineHost.Frame();
				return true;
			case "click":
				if (a.Length != 2) return false;
				Click(a[1]);
				return true;
			case "ad":
				if (a.Length != 2) return false;
				if (a[1].Equals("NotReady", StringComparison.OrdinalIgnoreCase))
				{
					Advertisement.hostReady = false;
					return true;
				}
				ShowResult r;
				if (!Enum.TryParse(a[1], true, out r) || !Enum.IsDefined(typeof(ShowResult), r)) return false;
				Advertisement.hostReady = true;
				Advertisement.hostAnswer = r;
				return true;
			case "pause":
				if (a.Length != 1) return false;
				EngineHost.SendApplicationPause(true); // the app goes to the background, then comes back
				EngineHost.Frame();
				EngineHost.SendApplicationPause(false);
				EngineHost.Frame();
				return true;
			case "focus":
				if (a.Length != 1) return false;
				EngineHost.SendApplicationFocus(false);
				EngineHost.Frame();
				return true;
			case "show":
				if (a.Length != 1) return false;
				Show();
				return true;
			default:
				return false;
		}
	}

	static bool Numbers(string[] a, int count, out float[] n)
	{
		n = new float[count];
		if (a.Length != count + 1) return false;
		for (int i = 0; i < count; i++)
		{
			if (!float.TryParse(a[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i])) return false;
		}
		return true;
	}

	// one touch: Began at p0, three frames of Moved towards p1, Ended at p1
	static void Touch(Vector2 p0, Vector2 p1)
	{
		EngineHost.SetTouch(p0, TouchPhase.Began);
		EngineHost.Frame();
		for (int i = 1; i <= 3; i++)
		{
			EngineHost.SetTouch(Vector2.Lerp(p0, p1, i / 4f), TouchPhase.Moved);
			EngineHost.Frame();
		}
		EngineHost.SetTouch(p1, TouchPhase.Ended);
		EngineHost.Frame();
	}

	static void Click(string name)
	{
		Button found = null;
		foreach (Button b in UnityEngine.Object.FindObjectsOfType<Button>())
		{
			if (b.gameObject.name == name && b.gameObject.activeInHierarchy)
			{
				found = b;
				break;
			}
		}
		if (found == null)
			Print("no active button named " + name);
		else if (!found.interactable || !found.enabled)
			Print(name + " is not interactable");
		else
		{
			// as on a device, the touch that presses the button reaches the game too: the press comes as it ends
			Vector2 at = found.transform.position;
			EngineHost.SetTouch(at, TouchPhase.Began);
			EngineHost.Frame();
			found.onClick.Invoke();
			EngineHost.SetTouch(at, TouchPhase.Ended);
			EngineHost.Frame();
		}
	}

	static void Show()
	{
		Print("scene: " + SceneManager.GetActiveScene().name);
		foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
		{
			if (t.gameObject.activeInHierarchy && !string.IsNullOrEmpty(t.text))
				Print("  " + t.gameObject.name + ": " + (t.text ?? "").Replace("\n", " "));
		}
		string panels = "";
		foreach (Transform tr in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			if (tr.gameObject.activeInHierarchy && tr.gameObject.name.EndsWith("Panel"))
				panels += (panels.Length > 0 ? ", " : "") + tr.gameObject.name;
		}
		Print("panels: " + (panels.Length > 0 ? panels : "none"));
	}

	static void Print(string s)
	{
		EngineHost.Output(s);
	}
}
