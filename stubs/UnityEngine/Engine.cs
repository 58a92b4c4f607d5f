// Stand-in for the Unity engine: the player loop, scenes, cloning and destroying, messages, Invoke and
// coroutines. The public members of Engine are the stand-in's own handles for the host program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class SceneRecord { public string name; }
		internal class InvokeRecord { public MonoBehaviour owner; public string method; public float due; public long order; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<SceneRecord> loadedScenes = new List<SceneRecord>();
		internal static SceneRecord activeScene = new SceneRecord { name = "Untitled" }, buildingScene;
		internal static readonly SceneRecord dontDestroyScene = new SceneRecord { name = "DontDestroyOnLoad" };
		internal static int building;
		internal static List<InvokeRecord> invokes = new List<InvokeRecord>();
		internal static long invokeOrder;
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<(Object obj, float due)> pendingDestroys = new List<(Object, float)>();
		internal static List<AsyncOperation> operations = new List<AsyncOperation>();
		internal static int pendingLoad = -1;
		static readonly Dictionary<int, string> sceneNames = new Dictionary<int, string>();
		static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();

		// ---- The host's handles ----

		/// <summary>Registers a scene under a build index and a name, with the code that builds it.</summary>
		public static void RegisterScene(int buildIndex, string name, Action build) { sceneNames[buildIndex] = name; sceneBuilders[name] = build; }
		/// <summary>Registers a scene that is loaded by name only.</summary>
		public static void RegisterScene(string name, Action build) => sceneBuilders[name] = build;
		/// <summary>Loads the first scene, by build index or by name.</summary>
		public static void LoadFirstScene(int buildIndex) => LoadSingle(sceneNames[buildIndex]);
		public static void LoadFirstScene(string name) => LoadSingle(name);
		public static IEnumerable<string> LoadedSceneNames => loadedScenes.Select(s => s.name);
		public static bool QuitCalled => Application.quit;

		/// <summary>Starts afresh: no objects, time 0, no input, no prefs.</summary>
		public static void Reset()
		{
			objects.Clear(); loadedScenes.Clear(); invokes.Clear(); coroutines.Clear(); pendingDestroys.Clear(); operations.Clear();
			activeScene = new SceneRecord { name = "Untitled" }; buildingScene = null; building = 0; pendingLoad = -1;
			sceneNames.Clear(); sceneBuilders.Clear();
			Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1; Time.frameCount = 0;
			Application.quit = false;
			Input.Reset(); PlayerPrefs.DeleteAll(); GUI.Reset(); Physics.Reset();
		}

		/// <summary>Marks a GameObject as a prefab: an asset outside every scene that gets no messages.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.prefab = true;
			go.transform.parent = null;
			return go;
		}

		/// <summary>Runs one frame with the given step.</summary>
		public static void Step(float dt)
		{
			Time.frameCount++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.BeginFrame();
			Physics.UpdateTriggers();
			foreach (var mb in Runnable().Where(m => !m.started).ToList())
			{
				if (!Runs(mb) || mb.started) continue;
				mb.started = true;
				var m = FindMethod(mb.GetType(), "Start");
				if (m == null) continue;
				object r = Call(mb, m, null);
				if (r is IEnumerator e) mb.StartCoroutine(e);
			}
			// This stub never sends FixedUpdate, unlike Unity, which calls it on its fixed
			// timestep ahead of Update.
			Broadcast("Update");
			foreach (var i in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ThenBy(i => i.order).ToList())
			{
				if (!invokes.Remove(i) || !i.owner) continue;
				var m = FindMethod(i.owner.GetType(), i.method);
				if (m != null) Call(i.owner, m, null);
			}
			foreach (var c in coroutines.ToList())
				if (!c.done && c.owner && Ready(c)) Advance(c);
			coroutines.RemoveAll(c => c.done || !c.owner);
			foreach (var a in FindAll<Animation>()) a.Tick(Time.deltaTime);
			foreach (var a in FindAll<AudioSource>()) a.Tick(Time.deltaTime);
			foreach (var a in FindAll<Animator>().Where(a => a.enabled))
				foreach (var mb in a.gameObject.components.OfType<MonoBehaviour>().Where(Runs).ToList())
					Send(mb, "OnAnimatorIK", 0);
			Broadcast("LateUpdate");
			GUI.Begin();
			// OnGUI runs once a frame in this stub, unlike Unity, which calls it for at least a
			// layout and a repaint event each frame and again for input events.
			Broadcast("OnGUI");
			EndOfFrame();
		}

		// ---- Scenes ----

		internal static SceneRecord TargetScene => buildingScene ?? activeScene;

		static void EndOfFrame()
		{
			foreach (var d in pendingDestroys.Where(d => d.due <= Time.time).ToList())
			{
				pendingDestroys.Remove(d);
				DestroyNow(d.obj);
			}
			foreach (var op in operations.ToList())
			{
				// Progress here climbs by a fixed 0.3 a frame up to 0.9, however much the scene
				// holds, unlike Unity, which reports the real loading progress; in both, progress
				// stops at 0.9 while scene activation is held back.
				if (op.progress < 0.9f) { op.progress = Math.Min(0.9f, op.progress + 0.3f); continue; }
				if (!op.allowSceneActivation) continue;
				operations.Remove(op);
				if (op.additiveName != null) LoadAdditive(op.additiveName); else LoadSingle(sceneNames[op.buildIndex]);
				op.progress = 1;
				op.isDone = true;
			}
			if (pendingLoad >= 0)
			{
				int i = pendingLoad;
				pendingLoad = -1;
				LoadSingle(sceneNames[i]);
			}
		}

		static void LoadSingle(string name)
		{
			foreach (var g in objects.Where(g => g.transform.parent == null && g.scene != dontDestroyScene).ToList())
				DestroyNow(g);
			loadedScenes.Clear();
			activeScene = new SceneRecord { name = name };
			Build(activeScene);
		}

		internal static void LoadAdditive(string name)
		{
			if (!sceneBuilders.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
			Build(new SceneRecord { name = name });
		}

		static void Build(SceneRecord scene)
		{
			loadedScenes.Add(scene);
			int first = objects.Count;
			buildingScene = scene;
			building++;
			try { sceneBuilders[scene.name](); }
			finally { building--; buildingScene = null; }
			foreach (var g in objects.Skip(first).ToList())
				if (g.transform.parent == null) Activate(g, true);
		}

		internal static void Unload(string name)
		{
			var scene = loadedScenes.FirstOrDefault(s => s.name == name);
			if (scene == null) throw new ArgumentException("Scene to unload is invalid");
			loadedScenes.Remove(scene);
			foreach (var g in objects.Where(g => g.transform.parent == null && g.scene == scene).ToList())
				DestroyNow(g);
		}

		// ---- Objects ----

		internal static IEnumerable<GameObject> Subtree(GameObject root)
		{
			yield return root;
			foreach (var c in root.transform.children.ToList())
				foreach (var g in Subtree(c.gameObject)) yield return g;
		}

		static bool Runs(MonoBehaviour mb) => mb && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy;
		static IEnumerable<MonoBehaviour> Runnable() => objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(Runs);
		static T[] FindAll<T>() where T : Component => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

		static void Broadcast(string message)
		{
			foreach (var mb in Runnable().Where(m => m.started).ToList())
				if (Runs(mb)) { var m = FindMethod(mb.GetType(), message); if (m != null) Call(mb, m, null); }
		}

		// Awakes (the first time) and enables every script that is now active in root's subtree.
		internal static void Activate(GameObject root, bool onlyNew)
		{
			if (!root.activeInHierarchy) return;
			if (building > 0) return;
			foreach (var mb in root.components.OfType<MonoBehaviour>().ToList())
			{
				if (!mb.awoken) Wake(mb);
				else if (!onlyNew && mb.enabled) Send(mb, "OnEnable", null);
			}
			foreach (var c in root.transform.children.ToList()) Activate(c.gameObject, onlyNew);
		}

		internal static void Wake(MonoBehaviour mb)
		{
			mb.awoken = true;
			Send(mb, "Awake", null);
			if (mb && mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable", null);
		}

		internal static void Deactivate(GameObject g)
		{
			foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
			{
				if (mb.awoken && mb.enabled) Send(mb, "OnDisable", null);
				mb.StopAllCoroutines();
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go)
			{
				var all = Subtree(go).ToList();
				var live = all.Where(g => g.activeInHierarchy).ToList();
				foreach (var g in live) Deactivate(g);
				foreach (var g in all)
					foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
						if (mb.awoken) Send(mb, "OnDestroy", null);
				go.transform.SetParent(null, false);
				foreach (var g in all)
				{
					g.destroyed = true;
					foreach (var c in g.components) c.destroyed = true;
					objects.Remove(g);
				}
			}
			else if (obj is Transform t) DestroyNow(t.gameObject);
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb && mb.awoken)
				{
					if (mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnDisable", null);
					mb.StopAllCoroutines();
					Send(mb, "OnDestroy", null);
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		internal static Transform ReplaceTransform(GameObject go, RectTransform rt)
		{
			Transform old = go.transform;
			rt.localPosition = old.localPosition; rt.localRotation = old.localRotation; rt.localScale = old.localScale;
			rt.children = old.children;
			foreach (var c in rt.children) c.parentTransform = rt;
			rt.parentTransform = old.parentTransform;
			if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rt;
			go.components[0] = rt;
			return rt;
		}

		internal static IEnumerable<FieldInfo> SerializedFields(Type t)
		{
			for (; t != null && t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || f.DeclaringType.Assembly == typeof(Engine).Assembly))
						yield return f;
		}

		// Deep copy of original's hierarchy: fields are copied, and references into it point at the copies.
		internal static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			building++;
			GameObject copy;
			try { copy = CopyObject(src, map); }
			finally { building--; }
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
			{
				foreach (var f in SerializedFields(pair.Key.GetType()))
					f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
				((Component)pair.Value).CopyState((Component)pair.Key, o => (Object)Remap(o, map));
			}
			if (parent != null) copy.transform.SetParent(parent, false);
			else if (placed) { copy.transform.position = position; copy.transform.rotation = rotation; }
			else { copy.transform.position = src.transform.position; copy.transform.rotation = src.transform.rotation; }
			copy.scene = parent != null ? parent.Root().gameObject.scene : TargetScene;
			copy.name = src.name + "(Clone)";
			Activate(copy, true);
			return map[original];
		}

		static GameObject CopyObject(GameObject src, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			copy.tag = src.tag; copy.layer = src.layer; copy.active = src.active;
			map[src] = copy;
			var t = copy.transform;
			t.localPosition = src.transform.localPosition; t.localRotation = src.transform.localRotation; t.localScale = src.transform.localScale;
			if (t is RectTransform rt) rt.sizeDelta = ((RectTransform)src.transform).sizeDelta;
			map[src.transform] = t;
			foreach (var c in src.components.Skip(1))
			{
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = copy;
				copy.components.Add(n);
				if (c is Behaviour b) ((Behaviour)n).enabled = b.enabled;
				map[c] = n;
			}
			foreach (var child in src.transform.children)
				CopyObject(child.gameObject, map).transform.SetParent(t, false);
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out var n) ? n : o;
			if (value is Array a && !a.GetType().GetElementType().IsPrimitive)
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			// Values that are neither Objects nor arrays, such as lists or instances of
			// serializable classes, are handed over as the same reference, so the original and the
			// clone share them; Unity's Instantiate gives the clone its own serialized copies.
			return value is Array p ? p.Clone() : value;
		}

		// ---- Messages ----

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// The most derived declaration wins, at any access level.
		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
			return methods[(type, name)] = found;
		}

		internal static bool Send(MonoBehaviour mb, string message, object value)
		{
			var m = FindMethod(mb.GetType(), message);
			if (m == null) return false;
			var ps = m.GetParameters();
			if (ps.Length == 1 && value != null && !ps[0].ParameterType.IsInstanceOfType(value)) return false;
			Call(mb, m, ps.Length == 0 ? null : new[] { value });
			return true;
		}

		static object Call(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + " in " + mb.GetType().Name + "." + m.Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
				return null;
			}
		}

		// ---- Coroutines ----

		// A coroutine resumes at most once a frame.
		static bool Ready(Coroutine c) => c.frame < Time.frameCount && c.waitFor switch
		{
			WaitForSeconds _ => Time.time >= c.resumeAt,
			AsyncOperation op => op.isDone,
			Coroutine other => other.done || !other.owner,
			_ => true,
		};

		internal static void Advance(Coroutine c)
		{
			c.frame = Time.frameCount;
			while (c.stack.Count > 0)
			{
				bool more;
				try { more = c.stack.Peek().MoveNext(); }
				catch (Exception e) { Debug.LogError(e.GetType().Name + " in coroutine of " + c.owner.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); c.done = true; return; }
				if (c.done) return;
				if (!more) { c.stack.Pop(); continue; }
				object y = c.stack.Peek().Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.waitFor = y;
				if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
				return;
			}
			c.done = true;
		}
	}
}
