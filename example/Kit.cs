using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

// Small helpers for building scenes and prefabs in code (blank art, no files).
public static class Kit
{
	// visual/sound component types that Fill gives a child object
	static readonly Type[] componentTypes = {
		typeof(SpriteRenderer), typeof(Text), typeof(Image), typeof(ParticleSystem), typeof(TrailRenderer),
		typeof(LineRenderer), typeof(Animator), typeof(AudioSource), typeof(Canvas)
	};
	// visual/sound asset types that Fill creates as plain objects
	static readonly Type[] assetTypes = { typeof(AudioClip), typeof(Sprite), typeof(Material) };

	public static GameObject Obj(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.SetParent(parent, false);
			go.transform.localPosition = Vector3.zero;
		}
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component
	{
		T c = go.AddComponent<T>();
		Fill(c);
		return c;
	}

	// Gives each still-null public visual/sound field a blank: a child object with the component,
	// or a plain asset object; arrays of them get one element. GameObject fields are left alone.
	public static void Fill(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.IsInitOnly || f.GetValue(c) != null) continue;
			Type t = f.FieldType;
			if (t.IsArray)
			{
				Type e = t.GetElementType();
				if (!IsVisual(e)) continue;
				Array a = Array.CreateInstance(e, 1);
				a.SetValue(Blank(e, f.Name, c.transform), 0);
				f.SetValue(c, a);
			}
			else if (IsVisual(t))
			{
				f.SetValue(c, Blank(t, f.Name, c.transform));
			}
		}
	}

	static bool IsVisual(Type t)
	{
		return Array.IndexOf(componentTypes, t) >= 0 || Array.IndexOf(assetTypes, t) >= 0;
	}

	static object Blank(Type t, string name, Transform parent)
	{
		if (Array.IndexOf(assetTypes, t) >= 0)
		{
			UnityEngine.Object o = (UnityEngine.Object)Activator.CreateInstance(t);
			o.name = name;
			return o;
		}
		return Obj(name, parent).AddComponent(t);
	}

	public static Canvas Canvas(string name = "Canvas")
	{
		return Obj(name).AddComponent<Canvas>();
	}

	public static Text Text(string name, Transform parent, string text = "")
	{
		Text t = Obj(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	public static GameObject Panel(string name, Transform parent, bool active = false)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<Image>();
		go.SetActive(active);
		return go;
	}

	public static Button Button(string name, Transform parent, UnityAction onClick)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<Image>();
		Button b = go.AddComponent<Button>();
		if (onClick != null) b.onClick.AddListener(onClick);
		return b;
	}

	// LevelManager with its fade panel: an Image + Fader under its own holder (LevelManager turns the
	// holder off after the fade-in, so it must not be the scene's canvas).
	public static LevelManager LevelManager(Transform canvas)
	{
		LevelManager lm = Obj("LevelManager").AddComponent<LevelManager>();
		GameObject holder = Obj("ScreenFade", canvas);
		GameObject panel = Obj("ScreenFadeImage", holder.transform);
		panel.AddComponent<Image>();
		panel.AddComponent<Fader>();
		lm.fadeOutPanel = panel;
		return lm;
	}

	public static GameObject Prefab(string name)
	{
		return EngineHost.CreatePrefab(name);
	}
}
