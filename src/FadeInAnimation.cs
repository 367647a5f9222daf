using DG.Tweening;
using DG.Tweening.Plugins.Options;
using UnityEngine;

/// <summary>
/// Implments ITweenAnimation to fade the sprite renderer to fade to opaqueness.
/// The alpha value of the sprite start at 0 at full opaqueness is at the value provided underneath. endAlpha.
/// </summary>
public class FadeInAnimation : TweenAnimation
{
	private readonly float _endAlpha;

	public FadeInAnimation(GameObject view, AnimationPhase phase, float endAlpha = 1f) : base(phase)
	{
		this.view = view;
		this.view.SetActive(false);
		_endAlpha = endAlpha;
	}

	protected override Tween CreateTweenerImpl()
	{
		SpriteRenderer spriteRender = view.GetComponent<SpriteRenderer>();

		Color color = spriteRender.color;
		color.a = 0f;
		spriteRender.color = color;

		spriteRender.gameObject.SetActive(true);

		Tweener tweener = spriteRender.DOFade(_endAlpha,
			AnimationDurations.instance.emphasizedFadeIn);
		return tweener;
	}
}
