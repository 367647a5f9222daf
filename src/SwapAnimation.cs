/*
 * Moves a piece view to a grid cell over a given duration after an optional delay. The sound is
 * queued in OnStart, so it plays after the delay, not when the tween is built.
 */
using Game.Core;
using UnityEngine;
using UnityEngine.Assertions;
using DG.Tweening;
using Game.Core.Audio;
using Alsanor.UIAutomation.PuzzleEngine;

public class SwapAnimation : PieceAnimation
{
    private readonly IntVector2 _toPosition;
    private readonly bool _isUndo;
    private readonly float _duration;

    public SwapAnimation(IntVector2 toPosition, IPieceController viewController,
        AnimationPhase animationPhase, bool restore, float duration, float delay = 0f) : base(animationPhase)
    {
        this.viewController = viewController;
        _toPosition = toPosition;
        // The restore flag only picks the sound, failed swap or normal swap; the movement is the
        // same either way.
        _isUndo = restore;
        this.delay = delay; //unity delay is in seconds
        _duration = duration;
    }

    public IntVector2 toPosition
    {
        get { return _toPosition; }
    }

    protected override Tween CreateTweenerImpl()
    {
        var tween = viewController.gameObject.transform.DOMove(new Vector3(_toPosition.x, _toPosition.y), _duration)
            .SetDelay(delay)
            .OnStart(() =>
            {
                Pools.meta.AddSoundEffect(_isUndo ? SoundEffectName.SwapFail : SoundEffectName.Swap);
            });
        return tween;
    }
}
