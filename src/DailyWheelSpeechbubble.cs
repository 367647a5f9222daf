/*
 * Shows a tappable speech bubble that scales in after an optional delay. On a tap or ForcedHide it
 * scales out, deactivates its object, restores its scale and runs the stored close callback once.
 */
using Entitas;
using MoreMountains.NiceVibrations;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using TMPro;

public class DailyWheelSpeechbubble : MonoBehaviour
{
	public Button _speechbubble;
	public TextMeshProUGUI _speechbubbleText;

	private Action _onCloseAction = () => { };

	void Awake()
	{
		_speechbubble.gameObject.SetActive(true);
	}

	public void Show(string text, System.Action onCloseAction, float delay = 0)
	{
		_onCloseAction = onCloseAction;

		_speechbubbleText.text = text; 
		_speechbubble.onClick.AddListener(Hide);
		var rect = (RectTransform)_speechbubble.transform;
		// From() makes the tween start at zero scale and grow to the current scale.
		rect.DOScale(Vector3.zero, .4f).SetEase(Ease.OutBack).From().SetDelay(delay).OnStart(() => 
		{
			rect.gameObject.SetActive(true);
		});
	}

	public void ForcedHide()
	{
		Hide();
	}

	void Hide()
	{
		_speechbubble.onClick.RemoveAllListeners();
		var rect = (RectTransform)_speechbubble.transform;
		rect.DOScale(Vector3.zero, .4f).SetEase(Ease.InBack).OnComplete(() =>
		{
			gameObject.SetActive(false);
			gameObject.transform.localScale = Vector3.one; // The scale is changed by the animation so we need to reset it here
			_onCloseAction();
			// Replaced after running, so a later Hide does not call the callback again.
			_onCloseAction = () => { };
		});
	}
}
