// Stand-in for Unity 4.6's physics: colliders with world bounds from their transform (axis-aligned boxes),
// Physics.Raycast against those bounds, and the trigger messages that World sends each frame.
// There is no physics engine: nothing falls or collides; World only pushes a body out of the way of what runs into it.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		protected Bounds Box(Vector3 center, Vector3 size)
		{
			Vector3 s = transform.lossyScale, c = transform.TransformPoint(center), h = Vector3.Scale(size, s) * 0.5f;
			Quaternion r = transform.rotation;
			Vector3 ext = Vector3.zero;
			foreach (Vector3 axis in new[] { new Vector3(h.x, 0, 0), new Vector3(0, h.y, 0), new Vector3(0, 0, h.z) })
			{
				Vector3 a = r * axis;
				ext += new Vector3(Math.Abs(a.x), Math.Abs(a.y), Math.Abs(a.z));
			}
			return new Bounds(c, ext * 2f);
		}
	}
	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		public override Bounds bounds { get { return Box(center, size); } }
	}
	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		// a sphere's bounds don't grow when it turns (as Unity's): the radius times the largest scale
		public override Bounds bounds { get { Vector3 s = transform.lossyScale; return new Bounds(transform.TransformPoint(center), Vector3.one * radius * 2f * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)))); } }
	}
	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
		public override Bounds bounds { get { return Box(center, new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f)); } }
	}
	public class CharacterController : CapsuleCollider { }

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		/// <summary>The nearest enabled collider on the mask's layers whose bounds the ray crosses.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>())
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float d = c.bounds.RayDistance(ray);
				if (d < 0 || d > distance || d >= best) continue;
				best = d;
				hit = new RaycastHit { point = ray.GetPoint(d), distance = d, collider = c };
			}
			return hit.collider != null;
		}
	}
}
