// Stand-in for the Unity engine: box colliders, rays and trigger events, with no simulation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();
		/// <summary>
		/// Rotation is ignored and a MeshCollider is a box too; Unity's bounds enclose the rotated
		/// shape or mesh.
		/// </summary>
		public virtual Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.Scale(transform.lossyScale, size));
	}

	public class BoxCollider : Collider { }
	public class MeshCollider : Collider { }

	public class CharacterController : Collider
	{
		public float height = 2, radius = 0.5f;
		public Vector3 velocity { get; private set; }
		public override Bounds bounds => new Bounds(transform.position + center, new Vector3(radius * 2, height, radius * 2));
		/// <summary>
		/// True only against the plane y = 0 here; Unity sets it from the collisions of the last
		/// move.
		/// </summary>
		public bool isGrounded => bounds.min.y <= 0.001f;

		/// <summary>
		/// No gravity is applied here, unlike Unity's SimpleMove.
		/// </summary>
		public bool SimpleMove(Vector3 speed)
		{
			speed.y = 0;
			Move(speed * Time.deltaTime);
			velocity = speed;
			return isGrounded;
		}

		// Moves by the motion and stops on the ground plane y = 0.
		public void Move(Vector3 motion)
		{
			// Other colliders never stop the motion here, unlike Unity, where the controller
			// slides along them.
			Vector3 p = transform.position + motion;
			float bottom = p.y + center.y - height / 2;
			if (bottom < 0) p.y -= bottom;
			if (Time.deltaTime > 0) velocity = (p - transform.position) / Time.deltaTime;
			transform.position = p;
		}
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity;
		/// <summary>
		/// The force changes velocity at once, not scaled by the time step as with Unity's default
		/// force mode.
		/// </summary>
		public void AddForce(Vector3 force) => velocity += force / mass;
		/// <summary>
		/// The position is ignored, so no spin results.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) => AddForce(force);
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Rigidbody rigidbody => collider ? collider.attachedRigidbody : null;
		public Transform transform => collider ? collider.transform : null;
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset() => touching.Clear();

		static IEnumerable<Collider> Live() => Object.FindObjectsOfType<Collider>().Where(c => c.enabled);

		// Nearest first. A ray does not hit a collider that it starts inside.
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			var hits = new List<RaycastHit>();
			foreach (var c in Live())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.bounds;
				if (b.Contains(ray.origin) || !b.IntersectRay(ray, out float d) || d > maxDistance) continue;
				Vector3 p = ray.GetPoint(d), n = Vector3.zero;
				for (int i = 0; i < 3; i++)
				{
					if (Math.Abs(p[i] - b.min[i]) < 1e-4f) { n[i] = -1; break; }
					if (Math.Abs(p[i] - b.max[i]) < 1e-4f) { n[i] = 1; break; }
				}
				hits.Add(new RaycastHit { collider = c, point = p, normal = n, distance = d });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			var all = RaycastAll(ray, maxDistance, layerMask);
			hit = all.FirstOrDefault();
			return all.Length > 0;
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int layerMask = DefaultRaycastLayers) =>
			Raycast(new Ray(start, end - start), out hit, Vector3.Distance(start, end), layerMask);

		// Each frame: a trigger that starts to overlap another collider sends OnTriggerEnter to both objects,
		// and one that stops overlapping sends OnTriggerExit.
		internal static void UpdateTriggers()
		{
			// No OnTriggerStay is ever sent here, unlike Unity.
			var cs = Live().ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cs.Length; i++)
				for (int j = i + 1; j < cs.Length; j++)
					if ((cs[i].isTrigger || cs[j].isTrigger) && cs[i].gameObject != cs[j].gameObject && cs[i].bounds.Intersects(cs[j].bounds))
						now.Add((cs[i], cs[j]));
			foreach (var p in now.Where(p => !touching.Contains(p)).ToList()) Notify(p, "OnTriggerEnter");
			foreach (var p in touching.Where(p => !now.Contains(p)).ToList()) Notify(p, "OnTriggerExit");
			touching = now;
		}

		static void Notify((Collider a, Collider b) p, string message)
		{
			foreach (var (self, other) in new[] { (p.a, p.b), (p.b, p.a) })
				if (self && self.gameObject.activeInHierarchy)
					foreach (var mb in self.gameObject.components.OfType<MonoBehaviour>().Where(m => m.enabled).ToList()) Engine.Send(mb, message, other);
		}
	}

	public static class GeometryUtility
	{
		// Left, right, bottom, top, near, far; each normal points into the frustum.
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			Transform t = camera.transform;
			Vector3 p = t.position, f = t.forward, r = t.right, u = t.up;
			float tanV = Mathf.Sin(camera.fieldOfView * 0.5f * Mathf.Deg2Rad) / (float)Math.Cos(camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
			float tanH = tanV * Screen.width / Screen.height;
			return new[]
			{
				new Plane(Vector3.Cross(u, f - r * tanH), p),
				new Plane(Vector3.Cross(f + r * tanH, u), p),
				new Plane(Vector3.Cross(f - u * tanV, r), p),
				new Plane(Vector3.Cross(r, f + u * tanV), p),
				new Plane(f, p + f * camera.nearClipPlane),
				new Plane(-f, p + f * camera.farClipPlane),
			};
		}

		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			foreach (var pl in planes)
			{
				Vector3 v = bounds.center, e = bounds.extents;
				v.x += pl.normal.x >= 0 ? e.x : -e.x;
				v.y += pl.normal.y >= 0 ? e.y : -e.y;
				v.z += pl.normal.z >= 0 ? e.z : -e.z;
				if (pl.GetDistanceToPoint(v) < 0) return false;
			}
			return true;
		}
	}
}
