/*
 * Sends the player straight into a listed level after a win, driven by the head of the world-map
 * animation queue. At ShowGameWonPopup it picks a level that has just been unlocked and drops the
 * level-info popup from the queue; at FinishWorldMapAnimationFlow it loads that level. The chosen
 * id is kept in a field between the two steps.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;

public class TutorialJumpInLevelSystem : ISetPool, IReactiveSystem
{
    Pool _worldPool;

    readonly string[] _levelsToStart;
    /// <summary>
    /// Null unless a level was picked earlier in the current flow.
    /// </summary>
    string _levelIdToStart;

    public TutorialJumpInLevelSystem(string[] levelsToStart)
    {
        _levelsToStart = levelsToStart;
    }

    public TriggerOnEvent trigger
    {
        get { return WorldMatcher.WorldMapAnimationState.OnEntityAdded(); }
    }

    public void SetPool(Pool worldPool)
    {
        _worldPool = worldPool;
    }

    public void Execute(List<Entity> entities)
    {
        if (_worldPool.hasWorldMapAnimationState && _worldPool.worldMapAnimationState.queue.Peek() == WorldMapAnimationState.ShowGameWonPopup)
        {
            GatherLevelIdToLoad();
        }
        else if (_worldPool.hasWorldMapAnimationState && _worldPool.worldMapAnimationState.queue.Peek() == WorldMapAnimationState.FinishWorldMapAnimationFlow)
        {
            TryStartLevel();
        }
    }

    void TryStartLevel()
    {
        if (!string.IsNullOrEmpty(_levelIdToStart))
        {
            Pools.meta.sceneLoader.instance.GoToCoreGame(GameSessionSourceEvent.Automatic, _levelIdToStart);
        }

        // Cleared even when nothing was started, so an old id cannot carry into a later flow.
        _levelIdToStart = null;
    }

    void GatherLevelIdToLoad()
    {
        // A node matches only on the update where it went from Locked to Unlocked, and only if its
        // nodeId is listed; the first match wins, and its levelId, not its nodeId, is what gets
        // loaded.
        var nextLevel = _worldPool.GetEntities(WorldMatcher.PreviousLevelNodeState).FirstOrDefault(e => 
            e.previousLevelNodeState.nodeState.current == LevelNodeState.States.Locked &&
            e.levelNodeState.nodeState.current == LevelNodeState.States.Unlocked &&
            _levelsToStart.Contains(e.levelNode.instance.nodeId));

        if (nextLevel != null)
        {
            _levelIdToStart = nextLevel.levelNode.instance.levelId;

            AdjustAnimationFlow();
        }
    }

    void AdjustAnimationFlow()
    {
        if (_worldPool.hasWorldMapAnimationState)
        {
            var animationStates = _worldPool.worldMapAnimationState.queue.ToList();
            // List.Remove deletes only the first ShowLevelInfoPopup; the queue is then rebuilt in
            // its original order without it.
            animationStates.Remove(WorldMapAnimationState.ShowLevelInfoPopup);

            _worldPool.worldMapAnimationState.queue = new Queue<WorldMapAnimationState>(animationStates);
        }
    }
}
