// Stand-in for the Unity engine: uGUI (Image, Text, Button, EventSystem, pointer handlers) and IMGUI (GUI).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		readonly List<Action> listeners = new List<Action>();
		public void AddListener(Action call) => listeners.Add(call);
		public void Invoke() { foreach (var l in listeners.ToList()) l(); }

		// A clone's listeners call the clone's copies of their targets, as a scene's persistent calls would.
		internal void CopyFrom(UnityEvent source, Func<Object, Object> remap)
		{
			foreach (var l in source.listeners)
				listeners.Add(l.Target is Object o && remap(o) != o ? (Action)Delegate.CreateDelegate(typeof(Action), remap(o), l.Method) : l);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }
	public class PointerEventData : BaseEventData { public Vector2 position; }
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

	public class EventSystem : Behaviour
	{
		public GameObject currentSelectedGameObject { get; private set; }
		public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
	}
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform => transform as RectTransform;
	}

	public class Image : Graphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public Sprite sprite;
		public Type type;
		public float fillAmount = 1;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : Events.UnityEvent { }
		[NonSerialized] public ButtonClickedEvent onClick = new ButtonClickedEvent();
		internal override void CopyState(Component source, Func<Object, Object> remap) => onClick.CopyFrom(((Button)source).onClick, remap);
	}
}

namespace UnityEngine
{
	/// <summary>IMGUI. Each OnGUI pass records what it drew; the host types into fields and clicks buttons.</summary>
	public static class GUI
	{
		public class Drawn { public string kind, text; public Rect rect; }

		static List<Drawn> pass = new List<Drawn>();
		static readonly Dictionary<int, string> typed = new Dictionary<int, string>();
		static readonly HashSet<string> clicks = new HashSet<string>();
		static int fieldIndex;

		// ---- The host's handles ----
		/// <summary>What the last frame's OnGUI passes drew.</summary>
		public static List<Drawn> LastFrame { get; private set; } = new List<Drawn>();
		/// <summary>Puts text into text field number index (counted from 0 in drawing order).</summary>
		public static void Type(int index, string text) => typed[index] = text;
		/// <summary>The next Button with this caption returns true once.</summary>
		public static void Click(string caption) => clicks.Add(caption);

		internal static void Reset() { pass.Clear(); typed.Clear(); clicks.Clear(); LastFrame = new List<Drawn>(); }
		internal static void Begin() { LastFrame = pass = new List<Drawn>(); fieldIndex = 0; }

		public static void Label(Rect position, string text) => pass.Add(new Drawn { kind = "label", rect = position, text = text });

		public static string TextField(Rect position, string text)
		{
			int i = fieldIndex++;
			if (typed.TryGetValue(i, out var t)) { typed.Remove(i); text = t; }
			pass.Add(new Drawn { kind = "field " + i, rect = position, text = text });
			return text;
		}

		public static bool Button(Rect position, string text)
		{
			pass.Add(new Drawn { kind = "button", rect = position, text = text });
			return clicks.Remove(text);
		}

		public static void DrawTexture(Rect position, Texture image) => pass.Add(new Drawn { kind = "texture", rect = position, text = image ? image.name : "" });
	}
}
