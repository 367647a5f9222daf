using DG.Tweening;
using Game.PuzzleScreen.Core.CoreGameScreen;
using UnityEngine;

/// <summary>
/// Add's a UI animation of e.g. a soul or a key flying in front of the screen to indicate the player earned this reward in game.
/// </summary>
public class SpawnRewardAnimation : TweenAnimation
{
    Vector2 _position;
    ResourceType _reward;
    float _delay;

    public override bool isFireAndForget { get { return true; } }

    public SpawnRewardAnimation(Vector2 position, ResourceType reward, AnimationPhase animationPhase, float delay) :
        base(animationPhase)
    {
        _position = position;
        _reward = reward;
        _delay = delay;
    }
    protected override Tween CreateTweenerImpl()
    {
        var sequence = DOTween.Sequence();
        sequence.InsertCallback(_delay,
            () =>
            {
                CoreGameRewardAnimationController controller = UIScreenLoader.Load<CoreGameRewardAnimationController>(
                    "Generated/UIScreens/CoreGameRewardAnimation");

                controller.ShowReward(_reward, _position);
            });
        return sequence;
    }
}
