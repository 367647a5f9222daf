/*
 * Adapts an Animator to ITimeController by treating time scale as a multiple of the speed the
 * animator had when this controller was built. For example, an animator built at speed 2 and given
 * scale 0.5 runs at speed 1, and reading back gives 1 / 2 = 0.5.
 */
using Entitas;
using UnityEngine;

public class AnimationTimeController : ITimeController
{
    private Animator _animator;
    private float    _originalSpeed;

    public AnimationTimeController(Animator animator)
    {
        _animator = animator;

        if (animator != null)
        {
            _originalSpeed = animator.speed;
        }
    }

    public float GetTimeScale()
    {
        return GetAnimationTimeScale();
    }

    public void SetTimeScale(float value)
    {
        if (_animator == null)
        {
            return;
        }

        float animationSpeed = GetAnimationSpeedForTimeScale(value);

        _animator.speed = animationSpeed;
    }

    private float GetAnimationSpeedForTimeScale(float timeScale)
    {
        return _originalSpeed * timeScale;
    }

    private float GetAnimationTimeScale()
    {
        if (_animator == null)
        {
            return 1f;
        }

        // A speed of zero reports scale 0 directly, and a missing animator reports 1.
        if (Mathf.Abs(_animator.speed) > float.Epsilon)
        {
            return _animator.speed / _originalSpeed;
        }

        return 0;
    }
}
