/*
 * Sets an objective icon's sprite from the collectable type and tweens its transform toward a
 * target point over five seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FlyingObjectiveIconController : UIScreen
{
	public Image _icon;

	public void Initialize(CollectableType collectable)
	{
		_icon.sprite = collectable.GetAsset();
	}

	public void Show()
	{
	}

	public void Hide()
	{
	}

	public void Fly(Vector3 from, Vector3 to)
	{
		float duration = 5f;

		Vector2 targetScale = Vector2.one * 150f;

		Sequence sequence = DOTween.Sequence();
		// Y uses the default ease, while X is inserted at time 0 with a sine ease-in and runs
		// alongside it, so the path curves. The scale tween toward 150 also runs in parallel.
		sequence.Append(transform.DOMoveY(to.y, duration));
		sequence.Insert(0, transform.DOMoveX(to.x, duration).SetEase(Ease.InSine));
		sequence.Insert(0, transform.DOScale(targetScale, duration));
		sequence.AppendCallback(delegate
		{
		});
	}
}
