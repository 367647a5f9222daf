using DG.Tweening;
using DG.Tweening.Plugins.Options;
using UnityEngine;

/// <summary>
/// Implments ITweenAnimation to fade the sprite renderer to fade to transparency.
/// </summary>
public class FadeOutAnimation : TweenAnimation
{
	public FadeOutAnimation(GameObject view, AnimationPhase phase) : base(phase)
	{
		this.view = view;
	}

	protected override Tween CreateTweenerImpl()
	{
		var tween = view.GetComponent<SpriteRenderer>()
			.DOFade(0f, AnimationDurations.instance.emphasizedFadeOut)
			.OnComplete(() => { Assets.Destroy(view); });
		return tween;
	}
}
