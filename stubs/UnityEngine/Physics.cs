// Stand-in for UnityEngine's physics: axis-aligned boxes, velocities and contact messages, no
// collision response; and the orthographic Camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal virtual void Bounds(out Vector3 min, out Vector3 max)
		{
			min = max = Vector3.zero;
		}
	}

	// A box at the object's position plus center, scaled by its world scale; rotation ignored.
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position + Vector3.Scale(center, s);
			Vector3 h = Vector3.Scale(size, s) * 0.5f;
			h = new Vector3(Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z));
			min = c - h;
			max = c + h;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag;
		public float mass = 1;

		/// <summary>
		/// Velocity changes at once by force times 0.02 over mass, whereas Unity holds the force
		/// until the next physics step and scales it by the fixed timestep there.
		/// </summary>
		public void AddForce(Vector3 force)
		{
			velocity = velocity + force * (0.02f / mass);
		}
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		// The nearest enabled collider that the ray enters within maxDistance; a box holding the
		// origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default(RaycastHit);
			Vector3 d = direction.normalized;
			if (d.magnitude == 0) return false;
			float[] o = { origin.x, origin.y, origin.z }, v = { d.x, d.y, d.z };
			float best = maxDistance;
			foreach (Collider c in Host.Colliders())
			{
				Vector3 min, max;
				c.Bounds(out min, out max);
				float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
				float enter = 0, exit = float.MaxValue;
				bool inside = true;
				for (int i = 0; i < 3; i++)
				{
					bool outside = o[i] < lo[i] || o[i] > hi[i];
					inside &= !outside;
					if (Math.Abs(v[i]) < 1e-8f)
					{
						if (outside) enter = float.MaxValue;
						continue;
					}
					float t1 = (lo[i] - o[i]) / v[i], t2 = (hi[i] - o[i]) / v[i];
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (inside || enter > exit || enter > best) continue;
				best = enter;
				hitInfo = new RaycastHit { collider = c };
			}
			return hitInfo.collider;
		}

		internal static bool Overlap(Collider a, Collider b)
		{
			Vector3 amin, amax, bmin, bmax;
			a.Bounds(out amin, out amax);
			b.Bounds(out bmin, out bmax);
			return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
		}
	}

	public class Camera : Component
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				GameObject[] found = GameObject.FindGameObjectsWithTag("MainCamera");
				return found.Length > 0 ? found[0].GetComponent<Camera>() : null;
			}
		}

		// Screen pixels (origin bottom-left) to the world, for an orthographic camera.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = orthographicSize / (Screen.height * 0.5f);
			Quaternion r = transform.rotation;
			return transform.position + r * new Vector3((p.x - Screen.width * 0.5f) * unit, (p.y - Screen.height * 0.5f) * unit, p.z);
		}
	}
}
