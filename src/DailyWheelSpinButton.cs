/*
 * Turns presses on this object's Button into scale feedback and a click callback: press shrinks to
 * 0.97, release restores 1 and adds a light punch, and click calls onClick. Every handler is
 * skipped while the Button is not interactable. Awake caches the Button, so it must run before any
 * handler.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DailyWheelSpinButton : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    private Button _button;

    /// <summary>
    /// Starts as an empty lambda, so a click with no subscriber does nothing.
    /// </summary>
    public System.Action onClick = () => { };

    private void Awake()
    {
        _button = GetComponent<Button>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!_button.interactable)
        {
            return;
        }
        onClick();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!_button.interactable)
        {
            return;
        }
        transform.localScale = Vector3.one * 0.97f;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!_button.interactable)
        {
            return;
        }
        // Reset to 1 first so the punch bounces around full size, not 0.97.
        transform.localScale = Vector3.one;

        transform.DOPunchScale(new Vector3(0.01f, 0.01f), 1f, 5, .5f);
    }

    public void DoPunch(float delay = 0f) {
        transform.DOPunchScale(new Vector3(0.1f, 0.08f, 1f), 0.3f, 4, .5f).SetDelay(delay);
    }

    public void SetInteractable(bool value)
    {
        _button.interactable = value;
        _button.GetComponent<ColorFxImage>().desaturation = value ? 0f : 0.7f;
    }

    public bool IsInteractable()
    {
        return _button.interactable;
    }
}
