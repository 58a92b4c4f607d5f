// The host program's engine side: it starts the game at a scene, runs one typed action at a time, and
// prints what is on the screen.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
	public const float FrameStep = 1f / 60;

	/// <summary>Starts afresh at the scene named or numbered, with the prefs kept in prefsFile, if any.</summary>
	public static void Start(string scene, string prefsFile = null)
	{
		Scenes.Setup();
		if (prefsFile != null) PlayerPrefs.ReadFile(prefsFile);
		Load(scene);
	}

	/// <summary>Loads the first scene, named or numbered, and runs its first frame.</summary>
	public static void Load(string scene)
	{
		if (int.TryParse(scene, out int index)) Engine.LoadFirstScene(index); else Engine.LoadFirstScene(scene);
		Frame();
	}

	public static void Frame() => Engine.Step(FrameStep);

	public static void Wait(float seconds)
	{
		for (int i = Math.Max(1, (int)Math.Round(seconds / FrameStep)); i > 0 && !Engine.QuitCalled; i--) Frame();
	}

	/// <summary>Runs one typed action; returns false when the line is not one.</summary>
	public static bool Do(string line)
	{
		string[] w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length < 2) return false;
		string rest = line.Trim().Substring(w[0].Length).Trim();
		switch (w[0])
		{
			case "press":
				// Down, up, and two frames for what the press changed to show.
				Input.Press(rest);
				for (int i = 0; i < 4; i++) Frame();
				return true;
			case "axis":
				int cut = rest.LastIndexOf(' ');
				if (cut < 0 || !float.TryParse(rest.Substring(cut + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out float v)) return false;
				Input.SetAxis(rest.Substring(0, cut), v);
				Frame();
				return true;
			case "click":
				var button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => Named(b, rest) && b.enabled);
				if (button == null) GUI.Click(rest);
				else if (button.interactable) button.onClick.Invoke();
				Frame();
				return true;
			case "tap":
				var touch = Object.FindObjectsOfType<TouchButton>().FirstOrDefault(b => Named(b, rest));
				if (touch == null) return false;
				touch.OnPointerDown(new PointerEventData());
				Frame();
				touch.OnPointerUp(new PointerEventData());
				Frame();
				return true;
			case "type":
				if (w.Length < 3 || !int.TryParse(w[1], out int field)) return false;
				GUI.Type(field, w[2]);
				Frame();
				return true;
			case "wait":
				if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float s)) return false;
				Wait(s);
				return true;
		}
		return false;
	}

	// NAME, NAME(Clone), or PARENT/NAME for either.
	static bool Named(Component c, string name)
	{
		int cut = name.LastIndexOf('/');
		if (cut >= 0 && (c.transform.parent == null || c.transform.parent.name != name.Substring(0, cut))) return false;
		name = name.Substring(cut + 1);
		return c.name == name || c.name == name + "(Clone)";
	}

	/// <summary>The active scenes, each active Text, each active filled Image, and what OnGUI drew.</summary>
	public static string Screen()
	{
		var sb = new StringBuilder();
		sb.AppendLine($"-- {Time.time.ToString("F2", CultureInfo.InvariantCulture)} s -- scenes: {string.Join(", ", Engine.LoadedSceneNames)}");
		foreach (var t in Object.FindObjectsOfType<Text>().Where(t => t.enabled))
		{
			// A card's text is named with the grid that holds the card.
			var card = t.transform.parent;
			string where = card != null && card.GetComponent<Item>() && card.parent != null ? card.parent.name + "/" : "";
			sb.AppendLine($"{where}{t.name}: {t.text.Replace("\n", " | ")}");
		}
		foreach (var i in Object.FindObjectsOfType<Image>().Where(i => i.enabled && i.type == Image.Type.Filled))
			sb.AppendLine($"{i.name}: {i.fillAmount.ToString("F2", CultureInfo.InvariantCulture)}");
		GUI.Drawn last = null;
		int repeats = 0;
		foreach (var d in GUI.LastFrame.Append(null))
		{
			if (d != null && last != null && d.kind == "texture" && last.kind == "texture" && d.text == last.text && d.rect.width == last.rect.width && d.rect.height == last.rect.height) { repeats++; continue; }
			if (last != null) sb.AppendLine($"gui {last.kind} {last.rect}: {last.text}" + (repeats > 0 ? $" (and {repeats} more like it)" : ""));
			last = d;
			repeats = 0;
		}
		return sb.ToString();
	}
}
