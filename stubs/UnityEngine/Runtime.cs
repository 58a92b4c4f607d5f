// Stand-in for the Unity engine: Time, Input, Screen, Application, Debug, PlayerPrefs, SceneManager and WWW.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
		public static int frameCount { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// Settable here; Unity's Screen.width and Screen.height are read-only.
		/// </summary>
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public enum SystemLanguage { English, Russian, German }

	public static class Application
	{
		internal static bool quit;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static void Quit() { quit = true; }
	}

	public static class Debug
	{
		/// <summary>
		/// Messages go to the standard error stream, not to Unity's console.
		/// </summary>
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
	}

	public enum KeyCode { None, X, F5, F12 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
		public int fingerId;
	}

	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> queued = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>(), held = new HashSet<string>();
		/// <summary>The stand-in's own: the touches on the screen, which the host sets.</summary>
		public static List<Touch> touches = new List<Touch>();
		public static bool simulateMouseWithTouches { get; set; } = true;

		// ---- The host's handles ----
		/// <summary>Sets an axis until it changes.</summary>
		public static void SetAxis(string name, float value) => axes[name] = value;
		/// <summary>A key (by KeyCode name) or button goes down next frame and up the frame after.</summary>
		public static void Press(string name) => queued.Add(name);
		internal static void Reset() { axes.Clear(); queued.Clear(); down.Clear(); up.Clear(); held.Clear(); touches.Clear(); }

		internal static void BeginFrame()
		{
			up.Clear();
			up.UnionWith(held);
			held.Clear();
			down.Clear();
			down.UnionWith(queued);
			held.UnionWith(queued);
			queued.Clear();
		}

		// A button of the same name counts as 1 on its axis while it is down.
		public static float GetAxis(string name) => axes.TryGetValue(name, out var v) && v != 0 ? v : down.Contains(name) ? 1 : 0;
		public static bool GetButtonDown(string name) => down.Contains(name);
		public static bool GetButtonUp(string name) => up.Contains(name);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
		public static bool GetKeyUp(KeyCode key) => up.Contains(key.ToString());
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values stay in memory; unlike Unity, nothing reaches disk unless WriteFile is called.
		/// </summary>
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value;
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteAll() => values.Clear();

		// ---- The host's handles: one "type key value" line per pref, tab-separated ----
		public static void ReadFile(string path)
		{
			if (!File.Exists(path)) return;
			foreach (var line in File.ReadAllLines(path))
			{
				var p = line.Split('\t');
				if (p.Length < 3) continue;
				string key = Uri.UnescapeDataString(p[1]), text = Uri.UnescapeDataString(p[2]);
				values[key] = p[0] == "i" ? int.Parse(text, CultureInfo.InvariantCulture) : p[0] == "f" ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
			}
		}

		public static void WriteFile(string path) => File.WriteAllLines(path, values.Select(kv =>
			(kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t" +
			Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
	}

	public class AsyncOperation : YieldInstruction
	{
		internal int buildIndex;
		internal string additiveName;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	/// <summary>
	/// Empty here: none of Unity's WWW members exist.
	/// </summary>
	public class WWW { }
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		// Acts at the end of the frame.
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => Engine.pendingLoad = sceneBuildIndex;

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			var op = new AsyncOperation { buildIndex = sceneBuildIndex };
			Engine.operations.Add(op);
			return op;
		}

		/// <summary>
		/// The mode argument is ignored here.
		/// </summary>
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			var op = new AsyncOperation { additiveName = sceneName };
			Engine.operations.Add(op);
			return op;
		}

		/// <summary>
		/// The operation comes back already done, unlike Unity's, which finishes over later frames.
		/// </summary>
		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			Engine.Unload(sceneName);
			return new AsyncOperation { progress = 1, isDone = true };
		}
	}
}
