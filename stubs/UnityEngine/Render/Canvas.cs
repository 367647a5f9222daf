// Stand-in for Unity's UnityEngine.Canvas and CanvasGroup: the state the game sets. Nothing is drawn;
// a CanvasGroup's interactable and blocksRaycasts are honoured by Selectable.IsInteractable and by the
// EventSystem's host-facing pointer events (see UI/EventSystem.cs).
namespace UnityEngine
{
	[RequireComponent(typeof(RectTransform))]
	public class Canvas : Behaviour
	{
		public string sortingLayerName { get; set; } = "Default";
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;

		// False when this object or a parent has an enabled CanvasGroup with interactable false.
		internal static bool AllowInteraction(GameObject go) { return AllowAll(go, g => g.interactable); }

		internal static bool AllowRaycasts(GameObject go) { return AllowAll(go, g => g.blocksRaycasts); }

		static bool AllowAll(GameObject go, System.Func<CanvasGroup, bool> allows)
		{
			foreach (var group in go.GetComponentsInParent<CanvasGroup>())
				if (group.enabled && !allows(group))
					return false;
			return true;
		}
	}
}
