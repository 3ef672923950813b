// Stand-in for Unity's physics, kept tiny: every collider is a box. BoxCollider boxes are triggers
// or solid; a CharacterController moves with Move, stands on the top of a solid box under it and is
// held back by one in its way; Engine sends OnTriggerEnter when a controller enters a trigger box;
// Physics.Raycast tests solid boxes; a Rigidbody moves with the force added to it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum CollisionFlags
	{
		None = 0,
		Sides = 1,
		Above = 2,
		Below = 4,
		CollidedSides = 1,
		CollidedAbove = 2,
		CollidedBelow = 4,
	}

	public struct Bounds
	{
		public Vector3 min, max;
		public Bounds(Vector3 min, Vector3 max) { this.min = min; this.max = max; }

		public bool Overlaps(Bounds o)
		{
			const float e = 1e-4f;
			return OverlapsFlat(o) && min.y < o.max.y - e && max.y > o.min.y + e;
		}

		internal bool OverlapsFlat(Bounds o)
		{
			const float e = 1e-4f;
			return min.x < o.max.x - e && max.x > o.min.x + e && min.z < o.max.z - e && max.z > o.min.z + e;
		}

		internal Bounds Moved(Vector3 d) { return new Bounds(min + d, max + d); }
	}

	public class Collider : Component
	{
		[SerializeField] bool enabled_ = true;
		public bool isTrigger;
		public bool enabled { get { return enabled_; } set { enabled_ = value; } }
		internal bool Live { get { return enabled_ && gameObject.activeInHierarchy; } }
		public virtual Bounds bounds { get { Vector3 p = transform.position; return new Bounds(p, p); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get
			{
				Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = center + new Vector3((i & 1) == 0 ? -size.x : size.x, (i & 2) == 0 ? -size.y : size.y, (i & 4) == 0 ? -size.z : size.z) * 0.5f;
					Vector3 w = transform.TransformPoint(corner);
					min = new Vector3(Math.Min(min.x, w.x), Math.Min(min.y, w.y), Math.Min(min.z, w.z));
					max = new Vector3(Math.Max(max.x, w.x), Math.Max(max.y, w.y), Math.Max(max.z, w.z));
				}
				return new Bounds(min, max);
			}
		}
	}

	public class CharacterController : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;
		public float stepOffset = 0.3f;
		public float skinWidth = 0.08f;
		bool grounded;

		public bool isGrounded { get { return grounded; } }

		public override Bounds bounds
		{
			get
			{
				Vector3 c = transform.position + center, half = new Vector3(radius, height * 0.5f, radius);
				return new Bounds(c - half, c + half);
			}
		}

		/// <summary>Moves by motion, stopped by the tops, bottoms and sides of solid boxes.</summary>
		public CollisionFlags Move(Vector3 motion)
		{
			CollisionFlags flags = CollisionFlags.None;
			List<BoxCollider> solids = Engine.Solids();
			Bounds b = bounds;
			float dy = motion.y;
			float floor = float.MinValue;
			foreach (BoxCollider s in solids)
			{
				Bounds o = s.bounds;
				if (!b.OverlapsFlat(o)) continue;
				if (o.max.y <= b.min.y + stepOffset) floor = Math.Max(floor, o.max.y);
				else if (dy > 0 && o.min.y >= b.max.y - 1e-3f && b.max.y + dy > o.min.y)
				{
					dy = o.min.y - b.max.y;
					flags |= CollisionFlags.Above;
				}
			}
			if (floor > float.MinValue && b.min.y + dy <= floor + skinWidth)
			{
				dy = floor - b.min.y;
				flags |= CollisionFlags.Below;
			}
			b = b.Moved(new Vector3(0, dy, 0));
			Vector3 flat = new Vector3(motion.x, 0, motion.z);
			if (Blocked(b.Moved(flat), solids))
			{
				flags |= CollisionFlags.Sides;
				Vector3 onlyX = new Vector3(motion.x, 0, 0), onlyZ = new Vector3(0, 0, motion.z);
				if (!Blocked(b.Moved(onlyX), solids)) flat = onlyX;
				else if (!Blocked(b.Moved(onlyZ), solids)) flat = onlyZ;
				else flat = Vector3.zero;
			}
			transform.position += new Vector3(flat.x, dy, flat.z);
			grounded = (flags & CollisionFlags.Below) != 0;
			return flags;
		}

		bool Blocked(Bounds b, List<BoxCollider> solids)
		{
			foreach (BoxCollider s in solids)
			{
				Bounds o = s.bounds;
				if (o.max.y > b.min.y + stepOffset && b.Overlaps(o)) return true;
			}
			return false;
		}
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity;

		/// <summary>
		/// This stub changes velocity at once by force / mass × fixedDeltaTime, while Unity applies
		/// a force at the next physics step.
		/// </summary>
		public void AddForce(Vector3 force)
		{
			velocity += force / mass * Time.fixedDeltaTime;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>The nearest solid box the ray enters within distance; a box holding the origin is not hit.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			float best = distance;
			foreach (BoxCollider s in Engine.Solids())
			{
				Bounds o = s.bounds;
				float enter = 0, exit = best;
				Vector3 normal = Vector3.zero;
				bool miss = false;
				for (int axis = 0; axis < 3 && !miss; axis++)
				{
					float org = Axis(ray.origin, axis), dir = Axis(ray.direction, axis), lo = Axis(o.min, axis), hi = Axis(o.max, axis);
					if (Math.Abs(dir) < 1e-7f)
					{
						miss = org < lo || org > hi;
						continue;
					}
					float t1 = (lo - org) / dir, t2 = (hi - org) / dir;
					float near = Math.Min(t1, t2), far = Math.Max(t1, t2);
					if (near > enter)
					{
						enter = near;
						normal = Vector3.zero;
						if (axis == 0) normal.x = -Math.Sign(dir); else if (axis == 1) normal.y = -Math.Sign(dir); else normal.z = -Math.Sign(dir);
					}
					exit = Math.Min(exit, far);
					miss = enter > exit;
				}
				if (miss || enter <= 0 || enter > best) continue;
				best = enter;
				hit = new RaycastHit { point = ray.origin + ray.direction * enter, normal = normal, distance = enter, collider = s };
			}
			return hit.collider != null;
		}

		static float Axis(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }
	}
}
