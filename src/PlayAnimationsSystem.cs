/*
 * Plays queued animation rounds one after another. When the animation queue is added or replaced
 * and nothing is playing, it sets the animating flag and dequeues a round. It groups that round's
 * animations by phase and plays the phases in enum order, starting the next phase only after every
 * tween in the current one has finished. Completion callbacks chain through AnimateNextGroup and
 * OnCurrentQueueComplete until the queue is empty, which clears the flag. Each started tween gets
 * a time-controller entity that is destroyed when the tween finishes.
 */
using System;
using System.Collections.Generic;
using Entitas;
using DG.Tweening;
using NLog;

public class PlayAnimationsSystem : ISetPool, IReactiveSystem
{
    Pool _pool;

    public TriggerOnEvent trigger { get { return CoreMatcher.Animation.OnEntityAdded(); } }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        // While a playback is running, new triggers are ignored; rounds queued meanwhile are
        // picked up by OnCurrentQueueComplete.
        if (!_pool.isAnimating)
        {
            _pool.isAnimating = true;
            AnimateNextAnimationRound();
        }
    }

    void AnimateNextAnimationRound()
    {
        var groupedAnims = new Dictionary<AnimationPhase, List<ITweenAnimation>>();

        var animations = _pool.DeQueueAnimations();
        if (animations != null)
        {
            if (animations.Count > 0)
            {
                foreach (var anim in animations)
                {
                    if (!groupedAnims.ContainsKey(anim.animationPhase))
                    {
                        groupedAnims.Add(anim.animationPhase, new List<ITweenAnimation>());
                    }

                    groupedAnims[anim.animationPhase].Add(anim);
                }

                var groupIds = Enum.GetValues(typeof(AnimationPhase));
                // Enum.GetValues returns an array of the enum type, so the cast holds; only its
                // length is used below.
                AnimateNextGroup(groupedAnims, (AnimationPhase[])groupIds, 0);
            }
            else
            {
                // Empty rounds, such as the trailing one AnimationQueueSystem adds, are skipped by
                // moving straight to the next round.
                AnimateNextAnimationRound();
            }
        }
        else
        {
            OnAllAnimationsComplete();
        }
    }

    void AnimateNextGroup(Dictionary<AnimationPhase, List<ITweenAnimation>> groups, AnimationPhase[] groupIds, int groupIndex)
    {
        if (groupIndex >= groupIds.Length)
        {
            OnCurrentQueueComplete();
        }
        else
        {
            // The phase comes from casting the index itself, so phases are visited by numeric
            // value from 0 up to the enum's count minus one.
            var groupId = (AnimationPhase)groupIndex;
            if (groups.ContainsKey(groupId))
            {
                PlayGroup(groups[groupId], groups, groupIds, groupIndex);
            }
            else
            {
                AnimateNextGroup(groups, groupIds, groupIndex + 1);
            }
        }
    }

    void PlayGroup(List<ITweenAnimation> tweenAnimations, Dictionary<AnimationPhase, List<ITweenAnimation>> groups, AnimationPhase[] groupIds, int groupIndex)
    {
        // The completion lambdas capture this counter. Each finishing tween increments it, and the
        // tween that brings it to the total starts the next phase.
        var completedTweensInGroup = 0;
        var totalTweensInGroup = tweenAnimations.Count;
        foreach (var tw in tweenAnimations)
        {
            DG.Tweening.Tween tweener = null;
            var timeControllerEntity = (Entity)null;
            try
            {
                // If creating the tween or its time-controller entity throws, the animation counts
                // as finished at once, so the group can still advance; the error is logged.
                tweener = tw.CreateTweener();
                timeControllerEntity = _pool.CreateEntity().AddTimeController(tw.timeController, (int)tw.animationPhase);
            }
            catch (Exception exc)
            {
                FinishAnimation(ref completedTweensInGroup, totalTweensInGroup, groups, groupIds, groupIndex, timeControllerEntity);
                Log.Error(exc.ToString());
                continue;
            }

            // Fire-and-forget animations count as done immediately while their tween keeps
            // running.
            if (tw.isFireAndForget)
            {
                FinishAnimation(ref completedTweensInGroup, totalTweensInGroup, groups, groupIds, groupIndex, timeControllerEntity);
            }
            else if (tweener != null)
            {
                tweener.OnStepComplete(() =>
                {
                    FinishAnimation(ref completedTweensInGroup, totalTweensInGroup, groups, groupIds, groupIndex, timeControllerEntity);
                });
            }
        }
    }

    /// <summary>
    /// Destroys the tween's time-controller entity when one was created, then counts the tween. For
    /// example, in a group of three, the third call moves on to the next phase.
    /// </summary>
    void FinishAnimation(ref int completedTweensInGroup, int totalTweensInGroup, Dictionary<AnimationPhase, List<ITweenAnimation>> groups, AnimationPhase[] groupIds, int groupIndex, Entity timeControllerEntity)
    {
        if (timeControllerEntity != null)
        {
            _pool.DestroyEntity(timeControllerEntity);
        }
        completedTweensInGroup++;
        // When a whole group finishes synchronously, as with only fire-and-forget tweens, the next
        // phase starts from inside PlayGroup's loop, nesting the calls.
        if (completedTweensInGroup == totalTweensInGroup)
        {
            AnimateNextGroup(groups, groupIds, groupIndex + 1);
        }
    }

    void OnCurrentQueueComplete()
    {
        // Rounds queued during playback keep the chain going without a new trigger.
        if (_pool.animation.animations.Count > 0)
        {
            AnimateNextAnimationRound();
        }
        else
        {
            OnAllAnimationsComplete();
        }
    }

    void OnAllAnimationsComplete()
    {
        // Clearing the flag lets the next Animation trigger start a fresh playback.
        _pool.isAnimating = false;
    }

}
