// Stand-in for UnityEngine (Unity engine): Physics2D. Queries against the enabled colliders of active objects,
// as axis-aligned boxes (a turned box by its bounds) and circles; results nearest first.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Physics2D
	{
		// Every layer but "Ignore Raycast", Unity's default for queries without a mask.
		const int DefaultRaycastLayers = ~(1 << 2);

		public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			List<RaycastHit2D> hits = Cast(Shape.Box(origin, Vector2.zero, 0f), direction, distance, layerMask);
			return hits.Count > 0 ? hits[0] : new RaycastHit2D();
		}

		public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance)
		{
			return Fill(Cast(Shape.Box(origin, Vector2.zero, 0f), direction, distance, DefaultRaycastLayers), results);
		}

		public static int BoxCastNonAlloc(Vector2 origin, Vector2 size, float angle, Vector2 direction, RaycastHit2D[] results, float distance, int layerMask)
		{
			return Fill(Cast(Shape.Box(origin, size, angle), direction, distance, layerMask), results);
		}

		public static int CircleCastNonAlloc(Vector2 origin, float radius, Vector2 direction, RaycastHit2D[] results, float distance, int layerMask)
		{
			return Fill(Cast(Shape.Circle(origin, radius), direction, distance, layerMask), results);
		}

		static int Fill(List<RaycastHit2D> hits, RaycastHit2D[] results)
		{
			int n = Math.Min(hits.Count, results.Length);
			for (int i = 0; i < n; i++) results[i] = hits[i];
			return n;
		}

		// Enabled colliders on active objects, in world order.
		internal static List<Collider2D> Colliders()
		{
			List<Collider2D> list = new List<Collider2D>();
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider2D)))
			{
				Collider2D c = (Collider2D)o;
				if (c.enabled) list.Add(c);
			}
			return list;
		}

		// ---- the step (Runner's PhysicsStep) ----

		static List<KeyValuePair<Collider2D, Collider2D>> touching = new List<KeyValuePair<Collider2D, Collider2D>>();

		// Moves the bodies, then sends OnTriggerEnter2D/Stay2D/Exit2D for overlapping pairs where one collider is a
		// trigger and one side has a moving (not Static) Rigidbody2D, to both objects (and their bodies' objects).
		internal static void Simulate(float dt)
		{
			foreach (Object o in Object.FindObjectsOfType(typeof(Rigidbody2D))) ((Rigidbody2D)o).Step(dt);
			List<Collider2D> all = Colliders();
			Shape[] shapes = all.ConvertAll(c => c.WorldShape()).ToArray();
			Rigidbody2D[] bodies = all.ConvertAll(c => c.attachedRigidbody).ToArray();
			List<KeyValuePair<Collider2D, Collider2D>> now = new List<KeyValuePair<Collider2D, Collider2D>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Rigidbody2D ra = bodies[i], rb = bodies[j];
					if (!(all[i].isTrigger || all[j].isTrigger) || (object)ra == rb) continue;
					if ((ra == null || ra.bodyType == RigidbodyType2D.Static) && (rb == null || rb.bodyType == RigidbodyType2D.Static)) continue;
					if (Shape.Overlap(shapes[i], shapes[j])) now.Add(new KeyValuePair<Collider2D, Collider2D>(all[i], all[j]));
				}
			List<KeyValuePair<Collider2D, Collider2D>> before = touching;
			touching = now;
			foreach (var p in now)
				if (Live(p.Key) && Live(p.Value)) Send(p, before.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
			foreach (var p in before)
				if (!now.Contains(p)) Send(p, "OnTriggerExit2D");
		}

		static bool Live(Collider2D c) { return c != null && c.enabled && c.gameObject.activeInHierarchy; }

		static void Send(KeyValuePair<Collider2D, Collider2D> pair, string message)
		{
			Send(pair.Key, pair.Value, message);
			Send(pair.Value, pair.Key, message);
		}

		// To the scripts of the collider's object and of its body's object, disabled ones too, as in Unity.
		static void Send(Collider2D to, Collider2D other, string message)
		{
			if (to == null) return;
			GameObject go = to.gameObject;
			Rigidbody2D body = to.attachedRigidbody;
			foreach (GameObject target in body == null || body.gameObject == go ? new[] { go } : new[] { go, body.gameObject })
				foreach (MonoBehaviour m in target.GetComponents<MonoBehaviour>())
					StandIn.Runner.SendMessageTo(m, message, other);
		}

		internal static void Reset() { touching.Clear(); }

		// Sweeps the probe from its place along direction for distance; a collider it starts in is hit at 0.
		static List<RaycastHit2D> Cast(Shape probe, Vector2 direction, float distance, int layerMask)
		{
			Vector2 dir = direction.normalized;
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			foreach (Collider2D c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Shape target = c.WorldShape();
				float t;
				Vector2 point;
				if (Shape.Overlap(probe, target)) { t = 0f; point = target.Closest(probe.center); }
				else if (!probe.Sweep(target, dir, distance, out t)) continue;
				else point = probe.center + dir * t;
				hits.Add(new RaycastHit2D { collider = c, point = point, distance = t });
			}
			return hits.OrderBy(h => h.distance).ToList(); // stable: ties keep world order
		}

		// A box (half extents of its axis-aligned bounds) or a circle, in world space.
		internal struct Shape
		{
			public Vector2 center;
			public Vector2 half;
			public float radius;
			public bool circle;

			public static Shape Box(Vector2 center, Vector2 size, float angleDegrees)
			{
				double a = angleDegrees * Math.PI / 180.0;
				float c = (float)Math.Abs(Math.Cos(a)), s = (float)Math.Abs(Math.Sin(a));
				float hx = Math.Abs(size.x) / 2f, hy = Math.Abs(size.y) / 2f;
				return new Shape { center = center, half = new Vector2(c * hx + s * hy, s * hx + c * hy) };
			}

			public static Shape Circle(Vector2 center, float radius)
			{
				return new Shape { center = center, half = new Vector2(radius, radius), radius = radius, circle = true };
			}

			// The point of this shape nearest to p.
			public Vector2 Closest(Vector2 p)
			{
				if (circle)
				{
					Vector2 d = new Vector2(p.x - center.x, p.y - center.y);
					float m = d.magnitude;
					return m <= radius ? p : center + d * (radius / m);
				}
				return new Vector2(Mathf.Clamp(p.x, center.x - half.x, center.x + half.x), Mathf.Clamp(p.y, center.y - half.y, center.y + half.y));
			}

			public static bool Overlap(Shape a, Shape b)
			{
				if (a.circle && b.circle) return Dist(a.center, b.center) <= a.radius + b.radius;
				if (a.circle) return Dist(b.Closest(a.center), a.center) <= a.radius;
				if (b.circle) return Dist(a.Closest(b.center), b.center) <= b.radius;
				return Math.Abs(a.center.x - b.center.x) <= a.half.x + b.half.x && Math.Abs(a.center.y - b.center.y) <= a.half.y + b.half.y;
			}

			static float Dist(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y).magnitude; }

			// Moving this shape along dir (unit), the first t in (0, distance] where it touches target.
			public bool Sweep(Shape target, Vector2 dir, float distance, out float t)
			{
				t = 0f;
				if (dir.x == 0f && dir.y == 0f) return false;
				Vector2 o = new Vector2(center.x - target.center.x, center.y - target.center.y);
				if (circle && target.circle) return RayCircle(o, dir, radius + target.radius, distance, out t);
				// the target's bounds grown by this shape's bounds (a circle's corners counted as square)
				float hx = half.x + target.half.x, hy = half.y + target.half.y;
				float tmin = 0f, tmax = distance;
				if (!Slab(o.x, dir.x, hx, ref tmin, ref tmax) || !Slab(o.y, dir.y, hy, ref tmin, ref tmax)) return false;
				t = tmin;
				return true;
			}

			static bool Slab(float o, float d, float h, ref float tmin, ref float tmax)
			{
				if (d == 0f) return Math.Abs(o) <= h;
				float t1 = (-h - o) / d, t2 = (h - o) / d;
				if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
				tmin = Math.Max(tmin, t1);
				tmax = Math.Min(tmax, t2);
				return tmin <= tmax;
			}

			static bool RayCircle(Vector2 o, Vector2 d, float r, float distance, out float t)
			{
				float b = o.x * d.x + o.y * d.y, c = o.x * o.x + o.y * o.y - r * r;
				float disc = b * b - c;
				t = disc < 0f ? -1f : -b - (float)Math.Sqrt(disc);
				return t >= 0f && t <= distance;
			}
		}
	}
}
