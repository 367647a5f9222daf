// Stand-in for DOTween's shortcut extensions (DG.Tweening.ShortcutExtensions and the UI and
// Sprite modules): the DO… tweens src starts on Transform, RectTransform, Camera, CanvasGroup,
// Image and SpriteRenderer. Each tween has its component as target; DOPath follows straight
// segments without turning the target (the only path kind src asks for).
using System;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	/// <summary>
	/// Builds tweens on Transform, RectTransform, Camera, CanvasGroup, Image and SpriteRenderer
	/// properties: each method wraps one property's getter and setter in a ValueTweener, registers
	/// it through DOTween.Add so the frame loop advances it, and returns it for chained settings.
	/// Moves, scales, fades, fills and DOSizeDelta blend linearly from start to end by the eased
	/// ratio. Punch, path and shake tweens work out their own offset from the start and pass no add
	/// function, so SetRelative and From leave them unchanged. DOPath ignores its path and mode
	/// arguments, which have one value each.
	/// </summary>
	public enum PathType { Linear }

	public enum PathMode { Ignore }

	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
		{
			return To(target, () => target.position, x => target.position = x, endValue, duration);
		}

		public static Tweener DOMoveX(this Transform target, float endValue, float duration)
		{
			return To(target, () => target.position.x, x => { var p = target.position; p.x = x; target.position = p; }, endValue, duration);
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration)
		{
			return To(target, () => target.position.y, y => { var p = target.position; p.y = y; target.position = p; }, endValue, duration);
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
		{
			return To(target, () => target.localPosition, x => target.localPosition = x, endValue, duration);
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
		{
			return To(target, () => target.localPosition.x, x => { var p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, duration);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
		{
			return To(target, () => target.localPosition.y, y => { var p = target.localPosition; p.y = y; target.localPosition = p; }, endValue, duration);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return To(target, () => target.localScale, x => target.localScale = x, endValue, duration);
		}

		// Swings the scale by punch and back, in vibrato half-swings that shrink to nothing; the
		// backward swings are scaled by elasticity (0 to 1).
		public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
		{
			var swings = Math.Max(1, vibrato);
			return DOTween.Add(new ValueTweener<Vector3>(target, () => target.localScale, x => target.localScale = x, punch, duration, (start, p, r) =>
			{
				var wave = (float)Math.Sin(r * swings * Math.PI) * (1f - Math.Min(swings - 1, (int)(r * swings)) / (float)swings);
				return start + p * (wave < 0f ? wave * elasticity : wave);
			}, null));
		}

		// Moves through the waypoints from where the target is, at an even speed along the way.
		public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode)
		{
			return DOTween.Add(new ValueTweener<Vector3>(target, () => target.position, x => target.position = x, Vector3.zero, duration, (start, unused, r) =>
			{
				var length = 0f;
				var from = start;
				foreach (var point in path)
				{
					length += Vector3.Distance(from, point);
					from = point;
				}
				var left = r * length;
				from = start;
				foreach (var point in path)
				{
					var segment = Vector3.Distance(from, point);
					if (segment > 0f && left <= segment)
						return from + (point - from) * (left / segment);
					left -= segment;
					from = point;
				}
				return from;
			}, null));
		}

		// Shakes the camera in its x/y plane: vibrato shakes a second, each turned about half a turn
		// from the last (give or take randomness degrees) and weaker as the shake ends, back home at
		// the end.
		public static Tweener DOShakePosition(this Camera target, float duration, float strength, int vibrato, float randomness)
		{
			var transform = target.transform;
			var shakes = Math.Max(1, (int)(vibrato * duration));
			var shake = -1;
			var angle = UnityEngine.Random.Range(0f, 360f);
			var offset = Vector3.zero;
			return DOTween.Add(new ValueTweener<Vector3>(target, () => transform.localPosition, x => transform.localPosition = x, Vector3.zero, duration, (start, unused, r) =>
			{
				if (r >= 1f)
					return start;
				if ((int)(r * shakes) != shake)
				{
					shake = (int)(r * shakes);
					angle += 180f + UnityEngine.Random.Range(-randomness, randomness);
					var radians = angle * Math.PI / 180;
					offset = new Vector3((float)Math.Cos(radians), (float)Math.Sin(radians), 0f) * strength * (1f - r);
				}
				return start + offset;
			}, null)).SetEase(Ease.Linear);
		}

		public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
		{
			return To(target, () => target.anchoredPosition.x, x => { var p = target.anchoredPosition; p.x = x; target.anchoredPosition = p; }, endValue, duration);
		}

		public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
		{
			return To(target, () => target.anchoredPosition.y, y => { var p = target.anchoredPosition; p.y = y; target.anchoredPosition = p; }, endValue, duration);
		}

		public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
		{
			return DOTween.Add(new ValueTweener<Vector2>(target, () => target.sizeDelta, x => target.sizeDelta = x, endValue, duration, (a, b, r) => a + (b - a) * r, (a, b) => a + b));
		}

		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			return To(target, () => target.alpha, a => target.alpha = a, endValue, duration);
		}

		public static Tweener DOFade(this Image target, float endValue, float duration)
		{
			return To(target, () => target.color.a, a => { var c = target.color; c.a = a; target.color = c; }, endValue, duration);
		}

		public static Tweener DOFillAmount(this Image target, float endValue, float duration)
		{
			return To(target, () => target.fillAmount, x => target.fillAmount = x, Mathf.Clamp01(endValue), duration);
		}

		public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
		{
			return To(target, () => target.color.a, a => { var c = target.color; c.a = a; target.color = c; }, endValue, duration);
		}

		static Tweener To(object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return DOTween.Add(new ValueTweener<float>(target, getter, setter, endValue, duration, (a, b, r) => a + (b - a) * r, (a, b) => a + b));
		}

		static Tweener To(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
		{
			return DOTween.Add(new ValueTweener<Vector3>(target, getter, setter, endValue, duration, (a, b, r) => a + (b - a) * r, (a, b) => a + b));
		}
	}
}
