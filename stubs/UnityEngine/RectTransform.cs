// Stand-in for Unity's UnityEngine.RectTransform and RectTransformUtility: anchors, pivot, size and
// anchored position of a UI element. The anchored position is kept in the Transform's localPosition
// (measured from the anchor reference point in the parent's rect), so world positions follow it.
namespace UnityEngine
{
	public class RectTransform : Transform
	{
		Vector2 _anchorMin = new Vector2(0.5f, 0.5f);
		Vector2 _anchorMax = new Vector2(0.5f, 0.5f);
		Vector2 _pivot = new Vector2(0.5f, 0.5f);
		Vector2 _sizeDelta = new Vector2(100f, 100f);

		public Vector2 anchorMin { get { return _anchorMin; } set { var p = anchoredPosition; _anchorMin = value; anchoredPosition = p; } }
		public Vector2 anchorMax { get { return _anchorMax; } set { var p = anchoredPosition; _anchorMax = value; anchoredPosition = p; } }
		public Vector2 pivot { get { return _pivot; } set { var p = anchoredPosition; _pivot = value; anchoredPosition = p; } }
		public Vector2 sizeDelta { get { return _sizeDelta; } set { _sizeDelta = value; } }

		Rect ParentRect { get { return parent is RectTransform p ? p.rect : new Rect(0f, 0f, 0f, 0f); } }

		// Point in the parent's local space that the anchored position is measured from.
		Vector2 AnchorReference
		{
			get
			{
				var r = ParentRect;
				var anchor = _anchorMin + Vector2.Scale(_anchorMax - _anchorMin, _pivot);
				return r.position + Vector2.Scale(r.size, anchor);
			}
		}

		public Vector2 anchoredPosition
		{
			get { return (Vector2)localPosition - AnchorReference; }
			set { var z = localPosition.z; var p = value + AnchorReference; localPosition = new Vector3(p.x, p.y, z); }
		}

		public Rect rect
		{
			get
			{
				var size = Vector2.Scale(ParentRect.size, _anchorMax - _anchorMin) + _sizeDelta;
				return new Rect(-Vector2.Scale(_pivot, size), size);
			}
		}

		public Vector2 offsetMin
		{
			get { return anchoredPosition - Vector2.Scale(_sizeDelta, _pivot); }
			set
			{
				var offset = value - offsetMin;
				var p = anchoredPosition;
				_sizeDelta -= offset;
				anchoredPosition = p + Vector2.Scale(offset, Vector2.one - _pivot);
			}
		}

		public Vector2 offsetMax
		{
			get { return anchoredPosition + Vector2.Scale(_sizeDelta, Vector2.one - _pivot); }
			set
			{
				var offset = value - offsetMax;
				var p = anchoredPosition;
				_sizeDelta += offset;
				anchoredPosition = p + Vector2.Scale(offset, _pivot);
			}
		}
	}

	// Screen/world conversions for UI rects; a null camera means a screen-space overlay canvas, whose
	// world units are screen pixels.
	public static class RectTransformUtility
	{
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			return cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
		}

		// Where the ray through the screen point meets the rect's plane.
		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			var ray = cam == null ? new Ray(new Vector3(screenPoint.x, screenPoint.y, -100f), Vector3.forward) : cam.ScreenPointToRay(screenPoint);
			var normal = rect.forward;
			var denominator = Vector3.Dot(ray.direction, normal);
			worldPoint = Vector2.zero;
			if (Mathf.Abs(denominator) < 1E-6f)
				return false;
			worldPoint = ray.origin + ray.direction * (Vector3.Dot(rect.position - ray.origin, normal) / denominator);
			return true;
		}

		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			Vector3 worldPoint;
			var hit = ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out worldPoint);
			localPoint = hit ? (Vector2)rect.InverseTransformPoint(worldPoint) : Vector2.zero;
			return hit;
		}
	}
}
