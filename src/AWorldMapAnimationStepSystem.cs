/*
 * Base of the systems that play one step of the world map's animation flow. The flow is the queue
 * in the World pool's WorldMapAnimationState; whenever that component is added or replaced, every
 * step system whose animationStep is at the front of the queue runs Execute. Several systems may
 * share a step: the one that finishes it calls ProcessAnimationState, which takes the step off the
 * front and replaces the component so the next step's systems run.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;

public abstract class AWorldMapAnimationStepSystem : IReactiveSystem, ISetPool
{
    private readonly Pool _metaPool;
    private Pool _worldPool;

    protected AWorldMapAnimationStepSystem(Pool metaPool)
    {
        _metaPool = metaPool;
    }

    protected Pool metaPool { get { return _metaPool; } }
    protected Pool worldPool { get { return _worldPool; } }

    public abstract WorldMapAnimationState animationStep { get; }

    public TriggerOnEvent trigger
    {
        get { return WorldMatcher.WorldMapAnimationState.OnEntityAdded(); }
    }

    public void SetPool(Pool pool)
    {
        _worldPool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        if (_worldPool.hasWorldMapAnimationState)
        {
            var queue = _worldPool.worldMapAnimationState.queue;
            if (queue.Count > 0 && queue.Peek() == animationStep)
            {
                Execute();
            }
        }
    }

    /// <summary>
    /// Runs when this system's step comes to the front of the flow.
    /// </summary>
    public abstract void Execute();

    /// <summary>
    /// Finishes this system's step if it is still at the front of the flow, and drops the given
    /// steps from the rest of it: ProcessAnimationState(ShowMissionSlider) run for the
    /// TriggerFocusedMission step turns [TriggerFocusedMission, ShowMissionSlider,
    /// CleanUpGameSession] into [CleanUpGameSession]. The component is replaced only when the front
    /// changed, so the step now in front starts; an empty flow removes it.
    /// </summary>
    protected void ProcessAnimationState(params WorldMapAnimationState[] skippedSteps)
    {
        if (!_worldPool.hasWorldMapAnimationState)
        {
            return;
        }

        var queue = _worldPool.worldMapAnimationState.queue;
        var frontChanged = false;
        if (queue.Count > 0 && queue.Peek() == animationStep)
        {
            queue.Dequeue();
            frontChanged = true;
        }

        if (skippedSteps.Length > 0)
        {
            var front = queue.Count > 0 ? queue.Peek() : animationStep;
            var remaining = queue.Where(s => !skippedSteps.Contains(s)).ToList();
            queue.Clear();
            remaining.ForEach(queue.Enqueue);
            frontChanged |= queue.Count == 0 || queue.Peek() != front;
        }

        if (queue.Count == 0)
        {
            _worldPool.RemoveWorldMapAnimationState();
        }
        else if (frontChanged)
        {
            _worldPool.ReplaceWorldMapAnimationState(queue);
        }
    }

    /// <summary>
    /// True when the running game session unlocks further nodes.
    /// </summary>
    protected bool GotNextNodeIds()
    {
        return _metaPool.hasGameSession && !_metaPool.gameSession.nextNodeIds.IsNullOrEmptyEnumerable();
    }

    /// <summary>
    /// True when the running game session hands out rewards.
    /// </summary>
    protected bool GotRewards()
    {
        return _metaPool.hasGameSession && !_metaPool.gameSession.rewards.IsNullOrEmptyEnumerable();
    }
}
