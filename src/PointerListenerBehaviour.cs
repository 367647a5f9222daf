/*
 * Hears taps on a UI object (a popup's background, a tap-to-continue panel, a slider tab) and
 * passes each tap, with its pointer data, to the listeners of onClick. While disabled it hears
 * nothing.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class PointerListenerBehaviour : MonoBehaviour, IPointerClickHandler
{
	public UnityEvent<PointerEventData> onClick = new UnityEvent<PointerEventData>();

	public void OnPointerClick(PointerEventData eventData)
	{
		onClick.Invoke(eventData);
	}
}
