// Stand-in for the Unity engine: Collider, BoxCollider, CharacterController, trigger enter events, Bounds, Ray, RaycastHit.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; }
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		public bool Intersects(Bounds b)
		{
			// The comparisons are strict, so boxes that only touch don't intersect, while Unity's
			// Bounds.Intersects counts touching faces.
			return min.x < b.max.x && max.x > b.min.x && min.y < b.max.y && max.y > b.min.y && min.z < b.max.z && max.z > b.min.z;
		}

		public bool IntersectRay(Ray ray, out float distance)
		{
			float near = 0, far = float.MaxValue;
			foreach (Vector3 axis in Physics.axes)
			{
				float o = Vector3.Dot(ray.origin, axis), d = Vector3.Dot(ray.direction, axis), lo = Vector3.Dot(min, axis), hi = Vector3.Dot(max, axis);
				if (d == 0) { if (o < lo || o > hi) { distance = 0; return false; } continue; }
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			distance = near;
			return near <= far;
		}
	}

	public struct Ray
	{
		Vector3 dir;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
		public Vector3 origin { get; set; }
		public Vector3 direction { get { return dir; } set { dir = value.normalized; } }
		public Vector3 GetPoint(float distance) { return origin + dir * distance; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		internal virtual Bounds LocalBox() { return new Bounds(Vector3.zero, Vector3.zero); }

		// The world box around the local box's corners.
		public Bounds bounds
		{
			get
			{
				Bounds local = LocalBox();
				Vector3 lo = Vector3.one * float.MaxValue, hi = Vector3.one * float.MinValue;
				for (int i = 0; i < 8; i++)
				{
					Vector3 e = local.extents, p = transform.TransformPoint(local.center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z));
					lo = new Vector3(Mathf.Min(lo.x, p.x), Mathf.Min(lo.y, p.y), Mathf.Min(lo.z, p.z));
					hi = new Vector3(Mathf.Max(hi.x, p.x), Mathf.Max(hi.y, p.y), Mathf.Max(hi.z, p.z));
				}
				return new Bounds((lo + hi) * 0.5f, hi - lo);
			}
		}

		internal bool live { get { return enabled && !gameObject.isPrefab && gameObject.activeInHierarchy; } }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			float d;
			hitInfo = new RaycastHit();
			if (!live || !bounds.IntersectRay(ray, out d) || d > maxDistance) return false;
			hitInfo = new RaycastHit { point = ray.GetPoint(d), distance = d, collider = this };
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override Bounds LocalBox() { return new Bounds(center, size); }
	}

	public class CharacterController : Collider
	{
		public Vector3 center { get; set; }
		public float height { get; set; } = 2;
		public float radius { get; set; } = 0.5f;

		/// <summary>
		/// The controller is this upright box, not Unity's capsule; for example, height 2 and
		/// radius 0.5 give a 1 x 2 x 1 box.
		/// </summary>
		internal override Bounds LocalBox() { return new Bounds(center, new Vector3(radius * 2, Mathf.Max(height, radius * 2), radius * 2)); }

		// Moves without blocking; trigger enter events follow in Physics.Step.
		public void Move(Vector3 motion)
		{
			transform.position = transform.position + motion;
		}
	}

	internal static class Physics
	{
		internal static readonly Vector3[] axes = { Vector3.right, Vector3.up, Vector3.forward };
		static HashSet<(CharacterController, Collider)> touching = new HashSet<(CharacterController, Collider)>();

		// Once a frame: a CharacterController whose box newly overlaps an enabled trigger sends OnTriggerEnter to both objects.
		internal static void Step()
		{
			var controllers = new List<CharacterController>();
			var triggers = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
			{
				if (!c.live) continue;
				if (c is CharacterController) controllers.Add((CharacterController)c);
				if (c.isTrigger) triggers.Add(c);
			}
			var now = new HashSet<(CharacterController, Collider)>();
			var entered = new List<(CharacterController, Collider)>();
			foreach (CharacterController cc in controllers)
				foreach (Collider t in triggers)
					if (t.gameObject != cc.gameObject && cc.bounds.Intersects(t.bounds) && now.Add((cc, t)) && !touching.Contains((cc, t))) entered.Add((cc, t));
			// Pairs that still overlap stay in touching, so leaving and coming back sends a fresh
			// enter; OnTriggerStay and OnTriggerExit, which Unity sends, never come.
			touching = now;
			foreach (var (cc, t) in entered)
			{
				t.gameObject.SendMessage("OnTriggerEnter", cc, SendMessageOptions.DontRequireReceiver);
				cc.gameObject.SendMessage("OnTriggerEnter", t, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
