/*
 * Base of the panels a world map slider tab shows (missions, companions). The slider sets a panel
 * up with the tab's open height, shows and hides it at once or by fading its CanvasGroup, tells it
 * when the slider opened and closed, and sets whether it scrolls and takes input. A tiny slider
 * shows only a strip of the panel. Each panel reports the number its tab's badge shows through
 * GetNotifications and onShowNotifications.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public abstract class ASliderContentPanel : MonoBehaviour
{
	public ScrollRect scrollList;
	public VerticalLayoutGroup contentLayoutGroup;

	public Action<int> onShowNotifications = delegate { };

	private CanvasGroup _canvasGroup;
	private bool _interactable = true;

	public bool isTinySlider { get; private set; }

	public RectTransform rectTransform
	{
		get { return (RectTransform)transform; }
	}

	public bool scrollable
	{
		set { scrollList.enabled = value; }
	}

	public virtual bool interactable
	{
		get { return _interactable; }
		set
		{
			_interactable = value;
			canvasGroup.interactable = value;
		}
	}

	/// <summary>
	/// How far the list is scrolled down from its top, in canvas units.
	/// </summary>
	public float absoluteScrollPosition
	{
		get { return scrollList.content.anchoredPosition.y; }
		set { scrollList.content.anchoredPosition = new Vector2(scrollList.content.anchoredPosition.x, value); }
	}

	private CanvasGroup canvasGroup
	{
		get
		{
			if (_canvasGroup == null)
			{
				_canvasGroup = GetComponent<CanvasGroup>();
				if (_canvasGroup == null)
					_canvasGroup = gameObject.AddComponent<CanvasGroup>();
			}
			return _canvasGroup;
		}
	}

	/// <summary>
	/// The panel is as high as the slider when this tab is open, so its visible area is known.
	/// </summary>
	public virtual void Setup(float finalHeight)
	{
		rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, finalHeight);
	}

	public void SetTinySlider(bool tiny)
	{
		isTinySlider = tiny;
	}

	public void ShowImmediate()
	{
		SetVisible(1f, 0f);
	}

	public void HideImmediate()
	{
		SetVisible(0f, 0f);
	}

	public void FadeIn(float duration)
	{
		SetVisible(1f, duration);
	}

	public void FadeOut(float duration)
	{
		SetVisible(0f, duration);
	}

	public abstract int GetNotifications();

	/// <summary>
	/// Called once the slider has opened on this panel; by default the tab's badge is refreshed.
	/// </summary>
	public virtual void OnOpen()
	{
		onShowNotifications(GetNotifications());
	}

	/// <summary>
	/// Called once the slider has closed on this panel; by default the tab's badge is refreshed.
	/// </summary>
	public virtual void OnClose()
	{
		onShowNotifications(GetNotifications());
	}

	private void SetVisible(float alpha, float duration)
	{
		DOTween.Kill(canvasGroup);
		canvasGroup.blocksRaycasts = alpha > 0f;
		if (duration > 0f)
		{
			canvasGroup.DOFade(alpha, duration);
		}
		else
		{
			canvasGroup.alpha = alpha;
		}
	}
}
