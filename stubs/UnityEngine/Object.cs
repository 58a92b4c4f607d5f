// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour, MonoBehaviour).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objectName;
		public virtual string name { get => objectName; set => objectName = value; }

		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = !a, bn = !b;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object u ? this == u : o is null && !this;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, false, default, default);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original, parent, false, default, default);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Engine.Clone(original, null, true, position, rotation);

		public static void Destroy(Object obj) => Destroy(obj, 0);
		public static void Destroy(Object obj, float t) { if (obj) Engine.pendingDestroys.Add((obj, Time.time + t)); }
		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go) go.transform.Root().gameObject.scene = Engine.dontDestroyScene;
		}

		public static T FindObjectOfType<T>() where T : class => FindObjectsOfType<T>().FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : class =>
			Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool active = true, prefab;
		[NonSerialized] internal Engine.SceneRecord scene;
		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, whose tag setter throws for a tag
		/// that is not defined in the project.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			var t = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			t.go = this;
			components.Add(t);
			scene = Engine.TargetScene;
			Engine.objects.Add(this);
			foreach (Type type in types)
				if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => !destroyed && active && !prefab && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value) return;
			if (value)
			{
				active = true;
				Engine.Activate(this, false);
			}
			else
			{
				var was = Engine.Subtree(this).Where(g => g.activeInHierarchy).ToList();
				active = false;
				foreach (var g in was) Engine.Deactivate(g);
			}
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c));
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Engine.Subtree(this).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			if (type == typeof(RectTransform) && transform is RectTransform) return transform;
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			if (type == typeof(RectTransform)) return Engine.ReplaceTransform(this, (RectTransform)c);
			components.Add(c);
			if (c is MonoBehaviour mb)
			{
				// What Unity's serializer does to a scene object's public fields.
				foreach (var f in Engine.SerializedFields(type).Where(f => f.GetValue(c) == null))
				{
					if (f.FieldType == typeof(string)) f.SetValue(c, "");
					else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				}
				if (Engine.building == 0 && activeInHierarchy) Engine.Wake(mb);
			}
			return c;
		}

		public void SendMessageUpwards(string methodName, SendMessageOptions options) => SendMessageUpwards(methodName, null, options);
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.activeInHierarchy)
					foreach (var mb in t.gameObject.components.OfType<MonoBehaviour>().ToArray())
						received |= Engine.Send(mb, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Only an exact name matches in this stub, unlike Unity, which also accepts a
		/// slash-separated path of parent and child names.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		/// <summary>
		/// A tag that no active object carries gives null here even when the tag is not defined,
		/// unlike Unity, which throws for an undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		public string tag { get => go.tag; set => go.tag = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(Type type) => go.GetComponent(type);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
		public void SendMessageUpwards(string methodName, SendMessageOptions options) => go.SendMessageUpwards(methodName, null, options);
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessageUpwards(methodName, value, options);
		// Engine components with state that a field copy would share.
		internal virtual void CopyState(Component source, Func<Object, Object> remap) { }
	}

	public class Behaviour : Component
	{
		[NonSerialized] bool isEnabled = true;
		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (this is MonoBehaviour mb && mb.awoken && go.activeInHierarchy && Engine.building == 0)
					Engine.Send(mb, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.InvokeRecord { owner = this, method = methodName, due = Time.time + time, order = Engine.invokeOrder++ });
		public bool IsInvoking(string methodName) => Engine.invokes.Any(i => i.owner == (Object)this && i.method == methodName);
		public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == (Object)this);
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == (Object)this && i.method == methodName);

		public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.FindMethod(GetType(), methodName)?.Invoke(this, null));
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) return null;
			// A coroutine starts here even on an inactive GameObject, unlike Unity, which logs an
			// error and does not start it.
			var c = new Coroutine { owner = this };
			c.stack.Push(routine);
			Engine.coroutines.Add(c);
			Engine.Advance(c);
			return c;
		}
		public void StopAllCoroutines() { foreach (var c in Engine.coroutines.Where(c => c.owner == (Object)this)) c.done = true; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitFor;
		internal float resumeAt;
		internal int frame;
		internal bool done;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}
	public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public sealed class SerializeField : Attribute { }
}
