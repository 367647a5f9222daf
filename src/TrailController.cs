/*
 * Base of the effects that fly along a line across the board (supergem trails, companion chain
 * attack trails). A trail's flight time grows with its length: trailSpeedFactor seconds per board
 * cell. CreateTween puts the trail at its start, flies it to its end and destroys it the given time
 * after it arrives, so its particles can fade. GetMaxEffectDuration says how long a set of effects
 * lives: the longest of their particle systems' emission time plus particle lifetime.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class TrailController : MonoBehaviour
{
    public static float CalculateDuration(Vector3 from, Vector3 to)
    {
        return Vector3.Distance(from, to) * AnimationDurations.instance.trailSpeedFactor;
    }

    public Tween CreateTween(Vector3 from, Vector3 to, float duration, float destroyDelay)
    {
        transform.position = from;
        return transform.DOMove(to, duration)
            .SetEase(Ease.Linear)
            .OnComplete(() => Destroy(gameObject, destroyDelay));
    }

    public static float GetMaxEffectDuration(List<GameObject> effects)
    {
        float maxDuration = 0f;
        foreach (var effect in effects)
        {
            foreach (var particleSystem in effect.GetComponentsInChildren<ParticleSystem>())
            {
                maxDuration = Mathf.Max(maxDuration, particleSystem.duration + particleSystem.startLifetime);
            }
        }
        return maxDuration;
    }
}
