/*
 * Creates a tween for an animation phase, with a fire-and-forget flag and a time controller.
 */
using DG.Tweening;
using Entitas;

public interface ITweenAnimation
{
    AnimationPhase animationPhase { get; }
    bool isFireAndForget { get; }
    ITimeController timeController { get; }
    Tween CreateTweener();
}
