// Stand-in for DOTween's DG.Tweening.Ease and DG.Tweening.Core.Easing.EaseManager: the eases src
// names, with their usual curves (Back with the standard overshoot of 1.70158).
using System;

namespace DG.Tweening
{
	public enum Ease
	{
		Linear,
		InSine, OutSine, InOutSine,
		OutQuad,
		InCubic, InOutCubic,
		OutQuint,
		InBack, OutBack,
	}
}

namespace DG.Tweening.Core.Easing
{
	public static class EaseManager
	{
		const float Overshoot = 1.70158f;

		// The eased ratio (0 at the start, 1 at the end; Back eases overshoot) at time of duration.
		public static float Evaluate(Ease ease, float time, float duration)
		{
			var t = duration > 0f ? time / duration : 1f;
			switch (ease)
			{
				case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
				case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
				case Ease.InOutSine: return (float)(1 - Math.Cos(t * Math.PI)) / 2f;
				case Ease.OutQuad: return t * (2f - t);
				case Ease.InCubic: return t * t * t;
				case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - (float)Math.Pow(2f - 2f * t, 3) / 2f;
				case Ease.OutQuint: return 1f - (float)Math.Pow(1f - t, 5);
				case Ease.InBack: return t * t * ((Overshoot + 1f) * t - Overshoot);
				case Ease.OutBack: t -= 1f; return t * t * ((Overshoot + 1f) * t + Overshoot) + 1f;
				default: return t;
			}
		}
	}
}
