/*
 * Adapts a DOTween tween to ITimeController by reading and writing its timeScale directly, which
 * lets lerps driven through ITimeController speed the tween up, slow it down, or stop it at 0.
 */
using DG.Tweening;
using Entitas;
using UnityEngine;

public class TweenTimeController : ITimeController
{
    private Tween _tween;

    public TweenTimeController(Tween tween)
    {
        _tween = tween;
    }

    public float GetTimeScale()
    {
        return _tween.timeScale;
    }

    public void SetTimeScale(float timeScale)
    {
        _tween.timeScale = timeScale;
    }
}
