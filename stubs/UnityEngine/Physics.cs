// Stand-in for the Unity engine: colliders, rigidbodies, Physics2D, the nav mesh and its agent. Physics2D
// ray casts test the enabled 2D box colliders (axis-aligned, scaled, rotation ignored) and edge colliders
// of the active objects; Physics ray casts test the boxes (bounds) of the enabled 3D colliders. A rigidbody
// flies by its velocity under gravity (EngineHost steps them after Update); no contacts are found:
// trigger/collision messages are sent by the host or a test (SendMessage, with a Collision made by the
// stand-in's own constructor).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// <summary>The world box the collider takes (axis-aligned; rotation ignored).</summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector3 scaled = Vector3.Scale(s, size);
				return new Bounds(transform.position + Vector3.Scale(s, center), new Vector3(Mathf.Abs(scaled.x), Mathf.Abs(scaled.y), Mathf.Abs(scaled.z)));
			}
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		/// <summary>Every enabled collider of an active object whose box the ray meets within maxDistance, nearest first (a ray starting inside a box meets it at 0).</summary>
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity)
		{
			Vector3 dir = direction.normalized;
			return CastAll<Collider>(c => !c.enabled ? -1f : CastBox(new[] { origin.x, origin.y, origin.z }, new[] { dir.x, dir.y, dir.z },
				new[] { c.bounds.min.x, c.bounds.min.y, c.bounds.min.z }, new[] { c.bounds.max.x, c.bounds.max.y, c.bounds.max.z }, maxDistance))
				.Select(h => new RaycastHit { collider = h.Key, distance = h.Value }).ToArray();
		}

		/// <summary>Each component T of the active objects with the distance cast gives it (a miss: below 0), nearest first; the misses left out.</summary>
		internal static IEnumerable<KeyValuePair<T, float>> CastAll<T>(System.Func<T, float> cast) where T : Component
		{
			return EngineHost.AllObjects().Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<T>())
				.Select(c => new KeyValuePair<T, float>(c, cast(c))).Where(h => h.Value >= 0f).OrderBy(h => h.Value);
		}

		/// <summary>Distance along the ray (direction normalized) to where it enters the axis-aligned box min..max (one value an axis), or -1.</summary>
		internal static float CastBox(float[] origin, float[] direction, float[] min, float[] max, float distance)
		{
			float enter = 0f, exit = distance;
			for (int axis = 0; axis < origin.Length; axis++)
			{
				float o = origin[axis], d = direction[axis];
				if (Mathf.Abs(d) < 1e-9f)
				{
					if (o < min[axis] || o > max[axis]) return -1f;
					continue;
				}
				float t1 = (min[axis] - o) / d, t2 = (max[axis] - o) / d;
				enter = Mathf.Max(enter, Mathf.Min(t1, t2));
				exit = Mathf.Min(exit, Mathf.Max(t1, t2));
				if (enter > exit) return -1f;
			}
			return enter;
		}
	}

	/// <summary>Moves its object by its velocity each frame, the velocity gaining gravity.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;

		internal static void StepAll(float dt)
		{
			foreach (GameObject go in EngineHost.AllObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Rigidbody body in go.GetComponents<Rigidbody>())
				{
					body.velocity += Physics.gravity * dt;
					body.transform.position += body.velocity * dt;
				}
			}
		}
	}

	/// <summary>The other side of a 3D collision, passed to OnCollisionEnter/Exit; the host or a test builds it (no simulation here).</summary>
	public class Collision
	{
		public Collision(GameObject other) { gameObject = other; }
		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	/// <summary>The other side of a 2D collision, passed to OnCollisionEnter2D/Exit2D; the host or a test builds it (no simulation here).</summary>
	public class Collision2D
	{
		public Collision2D(GameObject other) { gameObject = other; }
		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		/// <summary>Distance along the ray (direction normalized) to where it enters the shape, or -1.</summary>
		internal virtual float Cast(Vector2 origin, Vector2 direction, float distance) { return -1f; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		internal override float Cast(Vector2 origin, Vector2 direction, float distance)
		{
			Vector3 s = transform.lossyScale;
			Vector2 center = (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y);
			Vector2 half = new Vector2(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y)) * 0.5f;
			return Physics.CastBox(new[] { origin.x, origin.y }, new[] { direction.x, direction.y }, new[] { center.x - half.x, center.y - half.y }, new[] { center.x + half.x, center.y + half.y }, distance);
		}
	}

	/// <summary>A line through points (local to its transform); a ray meets it where it crosses one of its segments.</summary>
	public class EdgeCollider2D : Collider2D
	{
		public Vector2[] points = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };

		internal override float Cast(Vector2 origin, Vector2 direction, float distance)
		{
			float nearest = -1f;
			for (int i = 0; i + 1 < points.Length; i++)
			{
				Vector2 a = transform.TransformPoint(points[i] + offset), e = (Vector2)transform.TransformPoint(points[i + 1] + offset) - a;
				float denom = Cross(direction, e);
				if (Mathf.Abs(denom) < 1e-9f) continue;
				float t = Cross(a - origin, e) / denom, s = Cross(a - origin, direction) / denom;
				if (t >= 0f && t <= distance && s >= 0f && s <= 1f && (nearest < 0f || t < nearest)) nearest = t;
			}
			return nearest;
		}
		static float Cross(Vector2 v, Vector2 w) { return v.x * w.y - v.y * w.x; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Vector2 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		/// <summary>Every enabled 2D collider of an active object that the ray meets within distance, nearest first (a ray starting inside a collider meets it at 0).</summary>
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
		{
			Vector2 dir = direction.normalized;
			return Physics.CastAll<Collider2D>(c => c.enabled ? c.Cast(origin, dir, distance) : -1f)
				.Select(h => new RaycastHit2D { collider = h.Key, point = origin + dir * h.Value, distance = h.Value }).ToArray();
		}

		/// <summary>The nearest hit of RaycastAll, or no hit (collider null).</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
		{
			RaycastHit2D[] hits = RaycastAll(origin, direction, distance);
			return hits.Length > 0 ? hits[0] : new RaycastHit2D();
		}
	}
}

namespace UnityEngine.AI
{
	/// <summary>
	/// No nav mesh here: the whole world counts as walkable. An agent keeps what is set on it and,
	/// while it has a destination and is not stopped, goes straight toward it at its speed each
	/// frame (EngineHost steps the enabled agents of active objects after Update).
	/// </summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public bool isStopped;
		public Vector3 destination { get; private set; }
		public bool hasPath { get; private set; }

		public bool SetDestination(Vector3 target) { destination = target; hasPath = true; return true; }

		/// <summary>Puts the agent at the position at once, dropping its path.</summary>
		public bool Warp(Vector3 newPosition) { transform.position = newPosition; hasPath = false; return true; }

		internal void Step(float dt)
		{
			if (!hasPath || isStopped) return;
			transform.position = Vector3.MoveTowards(transform.position, destination, speed * dt);
			if (transform.position == destination) hasPath = false;
		}

		internal static void StepAll(float dt)
		{
			foreach (GameObject go in EngineHost.AllObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (NavMeshAgent agent in go.GetComponents<NavMeshAgent>())
					if (agent.enabled) agent.Step(dt);
			}
		}
	}

	public struct NavMeshHit
	{
		public Vector3 position;
		public bool hit;
	}

	public static class NavMesh
	{
		public const int AllAreas = -1;

		/// <summary>Every position lies on the (absent) nav mesh: the nearest point is the position itself.</summary>
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit { position = sourcePosition, hit = true };
			return true;
		}

		/// <summary>The (absent) nav mesh has no edges, so nothing blocks a line along it.</summary>
		public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, int areaMask)
		{
			hit = new NavMeshHit { position = targetPosition };
			return false;
		}
	}
}
