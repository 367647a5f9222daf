// Stand-in for Unity's UnityEngine.UI.ScrollRect, LayoutElement, VerticalLayoutGroup, LayoutRebuilder
// and GraphicRaycaster, and UnityEngine.RectOffset. There is no layout pass: a scroll rect keeps its
// normalized scroll position, a layout element its sizes, a layout group its padding, and
// rebuilding does nothing. A disabled GraphicRaycaster stops the
// EventSystem's host-facing pointer events below it (see EventSystem.cs).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour
	{
		public RectTransform content { get; set; }
		public float verticalNormalizedPosition { get; set; }
	}

	[RequireComponent(typeof(RectTransform))]
	public class LayoutElement : UIBehaviour
	{
		public float minWidth { get; set; } = -1f;
		public float minHeight { get; set; } = -1f;
	}

	[RequireComponent(typeof(RectTransform))]
	public class VerticalLayoutGroup : UIBehaviour
	{
		public RectOffset padding { get; } = new RectOffset();
	}

	public static class LayoutRebuilder
	{
		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }

		public static void MarkLayoutForRebuild(RectTransform rect) { }
	}

	public class GraphicRaycaster : UIBehaviour
	{
	}
}

namespace UnityEngine
{
	public class RectOffset
	{
		public int bottom { get; set; }
	}
}
