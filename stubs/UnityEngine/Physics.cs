// Stand-in for the Unity engine's physics and camera, plain: box and sphere colliders overlap-tested
// in world space once a frame (OnTriggerEnter/Stay/Exit to both objects), ray casts against the same
// shapes, and a perspective camera for screen points.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 center;

		internal Vector3 worldCenter { get { return transform.TransformPoint(center); } }
		internal virtual bool Overlaps(Collider other) { return false; }
		internal virtual float Raycast(Vector3 origin, Vector3 dir) { return -1; }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal float worldRadius
		{
			get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
		}
		internal override bool Overlaps(Collider other)
		{
			if (other is SphereCollider)
				return Vector3.Distance(worldCenter, other.worldCenter) <= worldRadius + ((SphereCollider)other).worldRadius;
			return other.Overlaps(this);
		}
		internal override float Raycast(Vector3 origin, Vector3 dir)
		{
			Vector3 m = origin - worldCenter;
			float b = Vector3.Dot(m, dir), c = Vector3.Dot(m, m) - worldRadius * worldRadius;
			float disc = b * b - c;
			if (disc < 0) return -1;
			float t = -b - (float)Math.Sqrt(disc);
			return t >= 0 ? t : (c <= 0 ? 0 : -1);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		Vector3[] Axes()
		{
			Quaternion r = transform.rotation;
			return new[] { r * new Vector3(1, 0, 0), r * Vector3.up, r * Vector3.forward };
		}
		float[] Half()
		{
			Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2;
			return new[] { Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z) };
		}

		internal override bool Overlaps(Collider other)
		{
			Vector3 c = worldCenter;
			Vector3[] a = Axes();
			float[] h = Half();
			SphereCollider sphere = other as SphereCollider;
			if (sphere != null)
			{
				Vector3 d = sphere.worldCenter - c, closest = c;
				for (int i = 0; i < 3; i++) closest += a[i] * Mathf.Clamp(Vector3.Dot(d, a[i]), -h[i], h[i]);
				return Vector3.Distance(closest, sphere.worldCenter) <= sphere.worldRadius;
			}
			BoxCollider box = (BoxCollider)other;
			Vector3[] b = box.Axes();
			float[] hb = box.Half();
			Vector3 t = box.worldCenter - c;
			var axes = new List<Vector3>(a.Concat(b));
			foreach (Vector3 x in a) foreach (Vector3 y in b) { Vector3 n = Vector3.Cross(x, y); if (n.magnitude > 1e-4f) axes.Add(n.normalized); }
			foreach (Vector3 axis in axes)
			{
				float ra = 0, rb = 0;
				for (int i = 0; i < 3; i++) { ra += h[i] * Math.Abs(Vector3.Dot(a[i], axis)); rb += hb[i] * Math.Abs(Vector3.Dot(b[i], axis)); }
				if (Math.Abs(Vector3.Dot(t, axis)) > ra + rb) return false;
			}
			return true;
		}

		internal override float Raycast(Vector3 origin, Vector3 dir)
		{
			Vector3[] a = Axes();
			float[] h = Half();
			Vector3 p = worldCenter - origin;
			float tmin = 0, tmax = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float e = Vector3.Dot(a[i], p), f = Vector3.Dot(a[i], dir);
				if (Math.Abs(f) > 1e-8f)
				{
					float t1 = (e + h[i]) / f, t2 = (e - h[i]) / f;
					if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
					tmin = Math.Max(tmin, t1);
					tmax = Math.Min(tmax, t2);
					if (tmin > tmax) return -1;
				}
				else if (Math.Abs(e) > h[i]) return -1;
			}
			return tmin;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Vector3 point;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		static Collider[] Active() { return EngineLoop.Live<Collider>().Where(c => c.enabled).ToArray(); }

		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) { return RaycastAll(ray.origin, ray.direction, maxDistance); }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
		{
			Vector3 dir = direction.normalized;
			var hits = new List<RaycastHit>();
			foreach (Collider c in Active())
			{
				float d = c.Raycast(origin, dir);
				// A sphere or box that the ray starts inside is reported as a hit at distance 0
				// here, while Unity's ray casts do not detect colliders that contain the origin.
				if (d >= 0 && d <= maxDistance) hits.Add(new RaycastHit { collider = c, distance = d, point = origin + dir * d });
			}
			return hits.ToArray();
		}

		internal static void Triggers()
		{
			Collider[] all = Active();
			var now = new HashSet<Tuple<Collider, Collider>>();
			// Every overlapping pair of enabled colliders on different objects gets trigger
			// messages here, while Unity sends OnTrigger messages only when one collider is a
			// trigger and a Rigidbody takes part.
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
					if (all[i].gameObject != all[j].gameObject && all[i].Overlaps(all[j]))
						now.Add(Tuple.Create(all[i], all[j]));
			foreach (var pair in now)
			{
				bool stay = touching.Contains(pair);
				Send(pair, stay ? "OnTriggerStay" : "OnTriggerEnter");
			}
			foreach (var pair in touching.Where(p => !now.Contains(p)).ToArray())
				if (pair.Item1.gameObject.live && pair.Item2.gameObject.live) Send(pair, "OnTriggerExit");
			touching = now;
		}

		static void Send(Tuple<Collider, Collider> pair, string message)
		{
			foreach (Component c in pair.Item1.gameObject.components.OfType<MonoBehaviour>().ToArray())
				if (pair.Item2.gameObject.live) EngineLoop.Call(c, message, pair.Item2);
			foreach (Component c in pair.Item2.gameObject.components.OfType<MonoBehaviour>().ToArray())
				if (pair.Item1.gameObject.live) EngineLoop.Call(c, message, pair.Item1);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is a fixed 1280 by 720 that any code can assign, where Unity reads the size
		/// from the display and makes it read-only.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		float TanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			float nx = position.x / Screen.width * 2 - 1, ny = position.y / Screen.height * 2 - 1;
			Vector3 local = new Vector3(nx * TanHalf * Aspect, ny * TanHalf, 1);
			// The ray starts at the camera's position here, while Unity starts it on the camera's
			// near clip plane.
			return new Ray(transform.position, transform.rotation * local);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float nx = local.x / (local.z * TanHalf * Aspect), ny = local.y / (local.z * TanHalf);
			return new Vector3((nx + 1) / 2 * Screen.width, (ny + 1) / 2 * Screen.height, local.z);
		}
	}
}
