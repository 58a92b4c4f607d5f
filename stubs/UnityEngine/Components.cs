// Stand-in for the Unity engine: camera, renderers, lights, particles, animation, audio and the blank assets.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Rendering
{
	public enum LightProbeUsage { Off, BlendProbes, UseProxyVolume }
}

namespace UnityEngine
{
	public class Texture : Object { public Texture(string name = "Texture") { this.name = name; } }
	public class Sprite : Object { public Sprite(string name = "Sprite") { this.name = name; } }
	public class TextAsset : Object
	{
		public string text { get; }
		public TextAsset(string text) { this.text = text; }
	}
	/// <summary>
	/// AnimationClip and AudioClip take a name and a length in this stub; in Unity, AudioClip has
	/// no public constructor and both lengths are read-only.
	/// </summary>
	public class AnimationClip : Object
	{
		public float length;
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}
	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;
		public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

		// Perspective, from Screen.width, Screen.height and the camera's transform.
		public Ray ScreenPointToRay(Vector3 p)
		{
			float tanV = Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / (float)Math.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float x = (p.x / Screen.width * 2 - 1) * tanV * Screen.width / Screen.height, y = (p.y / Screen.height * 2 - 1) * tanV;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Vector3 size = Vector3.one;
		public Rendering.LightProbeUsage lightProbeUsage = Rendering.LightProbeUsage.BlendProbes;
		// An inactive object's renderer has empty bounds at the origin.
		public Bounds bounds => gameObject.activeInHierarchy ? new Bounds(transform.position, Vector3.Scale(transform.lossyScale, size)) : new Bounds();
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	/// <summary>
	/// Light has no members in this stub, unlike Unity's Light, which has color, intensity, range
	/// and type.
	/// </summary>
	public class Light : Behaviour { }

	public class ParticleSystem : Component
	{
		public int particleCount;
		/// <summary>
		/// Emit only adds to particleCount here; Unity's ParticleSystem spawns particles and
		/// exposes particleCount as read-only.
		/// </summary>
		public void Emit(int count) => particleCount += count;
	}

	public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public int layer;
		public WrapMode wrapMode;
		public float speed = 1, time, weight;
		public bool enabled;
		internal float targetWeight, fadeSpeed;
		internal bool stopWhenFaded;
		public float length => clip ? clip.length : 0;
		public float normalizedTime { get => length > 0 ? time / length : 0; set => time = value * length; }
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public WrapMode wrapMode;
		[NonSerialized] List<AnimationState> states = new List<AnimationState>();

		internal override void CopyState(Component source, Func<Object, Object> remap)
		{
			states = ((Animation)source).states.Select(s => new AnimationState { name = s.name, clip = s.clip, layer = s.layer, wrapMode = s.wrapMode, speed = s.speed }).ToList();
		}

		AnimationState Find(string name)
		{
			var s = states.FirstOrDefault(x => x.name == name);
			if (s == null && clip && clip.name == name) { AddClip(clip, name); s = states.Last(); }
			return s;
		}

		public AnimationState this[string name] => Find(name);
		public void AddClip(AnimationClip c, string newName) => states.Add(new AnimationState { name = newName, clip = c, wrapMode = wrapMode });
		public bool IsPlaying(string name) => Find(name)?.enabled == true;

		public bool Play(string name)
		{
			var s = Find(name);
			if (s == null) return false;
			foreach (var o in states.Where(o => o != s && o.layer == s.layer)) Stop(o);
			if (!s.enabled) s.time = 0;
			s.enabled = true;
			s.weight = s.targetWeight = 1;
			return true;
		}

		public void CrossFade(string name) => CrossFade(name, 0.3f);
		public void CrossFade(string name, float fadeLength)
		{
			var s = Find(name);
			if (s == null) return;
			foreach (var o in states.Where(o => o != s && o.layer == s.layer && o.enabled)) Fade(o, 0, fadeLength, true);
			if (!s.enabled) { s.time = 0; s.weight = 0; }
			s.enabled = true;
			Fade(s, 1, fadeLength, false);
		}

		public void Blend(string name, float targetWeight = 1, float fadeLength = 0.3f)
		{
			var s = Find(name);
			if (s == null) return;
			if (!s.enabled) { s.time = 0; s.weight = 0; }
			s.enabled = true;
			Fade(s, targetWeight, fadeLength, false);
		}

		static void Fade(AnimationState s, float target, float length, bool stop)
		{
			s.targetWeight = target;
			s.stopWhenFaded = stop;
			s.fadeSpeed = length > 0 ? 1 / length : float.PositiveInfinity;
		}

		public void Stop() { foreach (var s in states) Stop(s); }
		public void Stop(string name) { var s = Find(name); if (s != null) Stop(s); }
		static void Stop(AnimationState s) { s.enabled = false; s.time = 0; s.weight = 0; }
		public void Rewind(string name) { var s = Find(name); if (s != null) s.time = 0; }

		internal void Tick(float dt)
		{
			if (!enabled) return;
			foreach (var s in states.Where(s => s.enabled))
			{
				s.time += dt * s.speed;
				s.weight = Mathf.MoveTowards(s.weight, s.targetWeight, s.fadeSpeed * dt);
				if (s.stopWhenFaded && s.weight <= 0) Stop(s);
				else if ((s.wrapMode == WrapMode.Default || s.wrapMode == WrapMode.Once) && s.speed > 0 && s.time >= s.length) Stop(s);
			}
		}
	}

	public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

	public class Animator : Behaviour
	{
		[NonSerialized] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		[NonSerialized] readonly Dictionary<AvatarIKGoal, (float pw, float rw, Vector3 p, Quaternion r)> ik = new Dictionary<AvatarIKGoal, (float, float, Vector3, Quaternion)>();
		/// <summary>The stand-in's own: the last look weight set.</summary>
		public float lookAtWeight;

		public void SetBool(string name, bool value) => parameters[name] = value;
		public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && (bool)v;
		public void SetFloat(string name, float value) => parameters[name] = value;
		public void SetFloat(string name, float value, float dampTime, float deltaTime)
		{
			float current = GetFloat(name);
			parameters[name] = dampTime <= 0 ? value : current + (value - current) * Mathf.Clamp01(deltaTime / dampTime);
		}
		public float GetFloat(string name) => parameters.TryGetValue(name, out var v) ? (float)v : 0;

		(float pw, float rw, Vector3 p, Quaternion r) Goal(AvatarIKGoal g) => ik.TryGetValue(g, out var v) ? v : (0, 0, Vector3.zero, Quaternion.identity);
		public void SetIKPositionWeight(AvatarIKGoal g, float w) { var v = Goal(g); v.pw = w; ik[g] = v; }
		public void SetIKRotationWeight(AvatarIKGoal g, float w) { var v = Goal(g); v.rw = w; ik[g] = v; }
		public void SetIKPosition(AvatarIKGoal g, Vector3 p) { var v = Goal(g); v.p = p; ik[g] = v; }
		public void SetIKRotation(AvatarIKGoal g, Quaternion r) { var v = Goal(g); v.r = r; ik[g] = v; }
		public float GetIKPositionWeight(AvatarIKGoal g) => Goal(g).pw;
		public float GetIKRotationWeight(AvatarIKGoal g) => Goal(g).rw;
		public Vector3 GetIKPosition(AvatarIKGoal g) => Goal(g).p;
		public Quaternion GetIKRotation(AvatarIKGoal g) => Goal(g).r;
		/// <summary>
		/// SetLookAtWeight only stores the weight in this stub; Unity applies it in the IK look-at
		/// pass.
		/// </summary>
		public void SetLookAtWeight(float weight) => lookAtWeight = weight;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, time;
		public bool loop;
		[NonSerialized] bool playing;
		/// <summary>The stand-in's own: every clip handed to PlayOneShot, in order.</summary>
		[NonSerialized] public List<AudioClip> oneShots = new List<AudioClip>();

		public bool isPlaying => playing;
		public void Play() { playing = clip; time = 0; }
		public void Stop() { playing = false; time = 0; }
		/// <summary>
		/// PlayOneShot only records the clip in this stub; Unity plays it through the source
		/// without changing clip.
		/// </summary>
		public void PlayOneShot(AudioClip c) => oneShots.Add(c);

		// isPlaying stays true until the clip's length has passed, unless the source loops.
		internal void Tick(float dt)
		{
			if (!playing) return;
			time += dt;
			if (!loop && time >= clip.length) { playing = false; time = 0; }
			else if (loop && clip.length > 0) time %= clip.length;
		}
	}
}
