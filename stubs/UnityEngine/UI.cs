// Stand-in for the Unity engine: UnityEngine.UI (Graphic, Text, Image, Selectable, Button), UnityEngine.Events, UnityEngine.Playables
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	/// <summary>Listeners called in the order they were added.</summary>
	public class UnityEvent
	{
		List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveListener(UnityAction call) { calls.Remove(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public int listenerCount { get { return calls.Count; } }

		public void Invoke()
		{
			foreach (var call in calls.ToArray())
				call();
		}
	}
}

namespace UnityEngine.UI
{
	/// <summary>Something drawn on the UI; only its colour is kept.</summary>
	public abstract class Graphic : Behaviour
	{
		Color tint = Color.white;

		public Color color { get { return tint; } set { tint = value; } }
	}

	public class Text : Graphic
	{
		string content = "";

		public string text { get { return content; } set { content = value; } }
	}

	public class Image : Graphic
	{
		Sprite image;
		float fill = 1f;

		public Sprite sprite { get { return image; } set { image = value; } }
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
	}

	public class Selectable : Behaviour
	{
		bool canInteract = true;

		public bool interactable { get { return canInteract; } set { canInteract = value; } }
	}

	/// <summary>The host presses a button with <c>button.onClick.Invoke()</c>.</summary>
	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		ButtonClickedEvent clicked = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return clicked; } set { clicked = value; } }
	}
}

namespace UnityEngine.Playables
{
	/// <summary>The game names this namespace without using anything in it.</summary>
	internal static class PlayablesMarker { }
}
