// Stand-in for Unity's UnityEngine.Physics.Raycast, Ray, RaycastHit and the colliders src uses: each
// collider is a box (its bounds in world space; a BoxCollider2D is a flat unit square); a raycast
// returns the nearest 3D collider on an active object that the ray enters.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
		Vector3 _direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			_direction = direction.normalized;
		}

		public Vector3 origin { get; }
		public Vector3 direction { get { return _direction; } }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public float distance { get; internal set; }
	}

	public class Collider : Component
	{
		// The collider's box in its object's local space.
		internal virtual Bounds LocalBox { get { return new Bounds(Vector3.zero, Vector3.one); } }

		public Bounds bounds { get { return Physics.WorldBounds(transform, LocalBox); } }
	}

	// Without mesh data, a mesh collider is its object's unit box.
	public class MeshCollider : Collider { }

	public class Collider2D : Behaviour
	{
		internal virtual Bounds LocalBox { get { return new Bounds(Vector3.zero, Vector3.zero); } }

		public Bounds bounds { get { return Physics.WorldBounds(transform, LocalBox); } }
	}

	public class BoxCollider2D : Collider2D
	{
		internal override Bounds LocalBox { get { return new Bounds(Vector3.zero, Vector2.one); } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			var best = maxDistance;
			foreach (var collider in Colliders())
			{
				float distance;
				if ((layerMask & (1 << collider.gameObject.layer)) != 0 && collider.bounds.IntersectRay(ray, out distance) && distance <= best)
				{
					best = distance;
					hitInfo = new RaycastHit { collider = collider, distance = distance };
				}
			}
			return hitInfo.collider != null;
		}

		// The object whose collider (3D or 2D) the ray meets first, for OnMouseDown.
		internal static GameObject Pick(Ray ray)
		{
			RaycastHit hit;
			var best = Raycast(ray, out hit) ? hit.distance : float.PositiveInfinity;
			var picked = hit.collider != null ? hit.collider.gameObject : null;
			foreach (var go in EngineLoop.LiveGameObjects())
				if (go.activeInHierarchy)
					foreach (var collider in go.GetComponents<Collider2D>())
					{
						float distance;
						if (collider.enabled && collider.bounds.IntersectRay(ray, out distance) && distance < best)
						{
							best = distance;
							picked = go;
						}
					}
			return picked;
		}

		internal static Bounds WorldBounds(Transform transform, Bounds local)
		{
			var world = new Bounds(transform.TransformPoint(local.min), Vector3.zero);
			for (var i = 1; i < 8; i++)
				world.Encapsulate(transform.TransformPoint(new Vector3((i & 1) == 0 ? local.min.x : local.max.x, (i & 2) == 0 ? local.min.y : local.max.y, (i & 4) == 0 ? local.min.z : local.max.z)));
			return world;
		}

		static IEnumerable<Collider> Colliders()
		{
			foreach (var go in EngineLoop.LiveGameObjects())
				if (go.activeInHierarchy)
					foreach (var collider in go.GetComponents<Collider>())
						yield return collider;
		}
	}
}
