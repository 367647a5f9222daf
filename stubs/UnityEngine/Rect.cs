// Stand-in for Unity's UnityEngine.Rect and Bounds: 2D rectangles and axis-aligned 3D boxes.
namespace UnityEngine
{
	/// <summary>
	/// Unity's Rect also has xMin, xMax, yMin, yMax, Contains, Overlaps and more, which this stub
	/// lacks.
	/// </summary>
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public Rect(Vector2 position, Vector2 size) : this(position.x, position.y, size.x, size.y) { }

		public Vector2 position { get { return new Vector2(x, y); } }
		public Vector2 size { get { return new Vector2(width, height); } }
		public Vector2 center { get { return new Vector2(x + width / 2f, y + height / 2f); } }
	}

	/// <summary>
	/// Unity's Bounds also offers size, Contains, Intersects and Expand, which this stub lacks.
	/// </summary>
	public struct Bounds
	{
		public Vector3 center;
		public Vector3 extents;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		public void Encapsulate(Vector3 point)
		{
			var lo = Vector3.Min(min, point); var hi = Vector3.Max(max, point);
			center = (lo + hi) * 0.5f; extents = (hi - lo) * 0.5f;
		}

		// Slab test: the distance along the ray to the box, if it is hit in front of the origin.
		public bool IntersectRay(Ray ray, out float distance)
		{
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			var lo = min; var hi = max;
			for (var i = 0; i < 3; i++)
			{
				if (Mathf.Abs(ray.direction[i]) < 1E-8f)
				{
					if (ray.origin[i] < lo[i] || ray.origin[i] > hi[i]) { distance = 0f; return false; }
					continue;
				}
				var t1 = (lo[i] - ray.origin[i]) / ray.direction[i];
				var t2 = (hi[i] - ray.origin[i]) / ray.direction[i];
				tMin = Mathf.Max(tMin, Mathf.Min(t1, t2));
				tMax = Mathf.Min(tMax, Mathf.Max(t1, t2));
			}
			distance = tMin < 0f ? 0f : tMin;
			return tMax >= tMin && tMax >= 0f;
		}
	}
}
