// Stand-in for Unity's Collider, BoxCollider, Rigidbody and Physics.Raycast
// (not the engine; lets the game's scripts run). No solver: contacts come from Engine.Touch.
using System;

namespace UnityEngine
{
	public class Collider : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public void AddForce(Vector3 force) { velocity += force * Time.deltaTime; }
	}

	public struct Ray { }

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		// Tests the segment against the world boxes of active, enabled box colliders; an origin inside a box hits at 0.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			Vector3 d = direction.normalized;
			float best = float.MaxValue;
			foreach (var go in Engine.objects)
			{
				if (!go.activeInHierarchy) continue;
				foreach (var c in go.components)
				{
					if (!(c is BoxCollider box) || !box.enabled || box.destroyed) continue;
					Vector3 s = box.transform.lossyScale, mid = box.transform.position + Vector3.Scale(s, box.center);
					Vector3 half = Vector3.Scale(s, box.size) * 0.5f;
					float t0 = 0f, t1 = maxDistance;
					if (Slab(origin.x, d.x, mid.x, half.x, ref t0, ref t1) && Slab(origin.y, d.y, mid.y, half.y, ref t0, ref t1)
						&& Slab(origin.z, d.z, mid.z, half.z, ref t0, ref t1) && t0 < best)
					{
						best = t0;
						hitInfo = new RaycastHit { collider = box };
					}
				}
			}
			return hitInfo.collider != null;
		}

		static bool Slab(float o, float d, float mid, float half, ref float t0, ref float t1)
		{
			half = Math.Abs(half);
			float lo = mid - half, hi = mid + half;
			if (Math.Abs(d) < 1e-7f) return o >= lo && o <= hi;
			float a = (lo - o) / d, b = (hi - o) / d;
			if (a > b) { float t = a; a = b; b = t; }
			t0 = Math.Max(t0, a); t1 = Math.Min(t1, b);
			return t0 <= t1;
		}
	}
}
