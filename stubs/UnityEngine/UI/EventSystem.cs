// Stand-in for Unity's UnityEngine.EventSystems: UIBehaviour, the pointer handler interfaces (the
// drag one gets no events), BaseEventData / PointerEventData and EventSystem. There is no raycasting: the host names the
// object under the pointer and sends it events through these static methods of EventSystem:
//     EventSystem.PointerDown(target, data)   -> IPointerDownHandler.OnPointerDown
//     EventSystem.PointerUp(target, data)     -> IPointerUpHandler.OnPointerUp
//     EventSystem.PointerClick(target, data)  -> IPointerClickHandler.OnPointerClick
//     EventSystem.BeginDrag(target, data)     -> IBeginDragHandler.OnBeginDrag
//     EventSystem.EndDrag(target, data)       -> IEndDragHandler.OnEndDrag
//     EventSystem.Scroll(target, data)        -> IScrollHandler.OnScroll
// As a Unity raycast would, they skip a target that is inactive, under a CanvasGroup that does not
// block raycasts, or under a Canvas whose GraphicRaycaster is disabled. Like Unity's
// ExecuteEvents.ExecuteHierarchy, the event goes to the first object from the target up through its
// parents that has an active handler, and to every active handler on it. Each method returns that
// object, or null when nothing handled the event. A click is down, up, then click on the same target.
using System;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
		protected virtual void OnEnable() { }
		protected virtual void OnDisable() { }

		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public interface IEventSystemHandler { }

	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
	public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

		public Vector2 position { get; set; }
		public Vector2 scrollDelta { get; set; }
	}

	public class EventSystem : UIBehaviour
	{
		public static GameObject PointerDown(GameObject target, PointerEventData data) { return Send<IPointerDownHandler>(target, h => h.OnPointerDown(data)); }
		public static GameObject PointerUp(GameObject target, PointerEventData data) { return Send<IPointerUpHandler>(target, h => h.OnPointerUp(data)); }
		public static GameObject PointerClick(GameObject target, PointerEventData data) { return Send<IPointerClickHandler>(target, h => h.OnPointerClick(data)); }
		public static GameObject BeginDrag(GameObject target, PointerEventData data) { return Send<IBeginDragHandler>(target, h => h.OnBeginDrag(data)); }
		public static GameObject EndDrag(GameObject target, PointerEventData data) { return Send<IEndDragHandler>(target, h => h.OnEndDrag(data)); }
		public static GameObject Scroll(GameObject target, PointerEventData data) { return Send<IScrollHandler>(target, h => h.OnScroll(data)); }

		static GameObject Send<T>(GameObject target, Action<T> call) where T : IEventSystemHandler
		{
			if (target == null || !target.activeInHierarchy || !CanvasGroup.AllowRaycasts(target))
				return null;
			var raycaster = target.GetComponentInParent<GraphicRaycaster>();
			if (raycaster != null && !raycaster.enabled)
				return null;
			for (var t = target.transform; t != null; t = t.parent)
			{
				var handlers = t.gameObject.GetComponents<Behaviour>().Where(b => b is T && b.isActiveAndEnabled).Cast<T>().ToArray();
				if (handlers.Length == 0)
					continue;
				foreach (var handler in handlers)
					call(handler);
				return t.gameObject;
			}
			return null;
		}
	}
}
