/*
 * Sends funnel-step events to a tracker as a round progresses. It sends one pair per move counted,
 * one pair when the last hurrah starts, and one extra step for the first move after the active
 * area changes. Most steps are sent twice: once named by level number and once by the current
 * level node id read from the meta pool. Setup subscribes three handlers and resets the
 * active-area state. TearDown removes them and must come before another Setup.
 */
using System;
using Entitas;
using Alsanor.Tracking;

public class CoreGameFunnelTracker: IPoolDataTrackerChangeHandler
{
    private Pool _corePool;
    private Pool _metaPool;
    private ITracker _tracker;

    private IPoolDataTrackerChangeHandler _changeHandler;

    private int _levelNumber;
    private int _activeAreaChanged;

    public void Setup(Pool corePool, Pool metaPool, string nodeId, int levelNumber, ITracker tracker, IPoolDataTrackerChangeHandler changeHandler = null)
    {
        if (_changeHandler != null)
            throw new Exception("'Setup()' was called before while 'TearDown()' was never called");

        _tracker = tracker;
        _corePool = corePool;
        _metaPool = metaPool;
        _levelNumber = levelNumber;
        // Setup resets this three-state flag, so the move-after-digging step is sent at most once
        // per Setup.
        _activeAreaChanged = 0; //0 means no active area changed, 1 means active area changed but move have finished, -1 means complete, notify analitycs.

        // Defaults to this instance, which subscribes directly to group events.
        _changeHandler = changeHandler ?? this;
        _changeHandler.RegisterForEntityAdded(_corePool, CoreMatcher.MovesCount, OnMovesCountAdded);
        _changeHandler.RegisterForEntityAdded(_corePool, CoreMatcher.LastHurrah, OnLastHurrahAdded);
        _changeHandler.RegisterForEntityAdded(_corePool, CoreMatcher.ActiveArea, OnActiveAreaChanged);
    }

    public void TearDown()
    {
        _changeHandler.Unregister(_corePool, CoreMatcher.MovesCount, OnMovesCountAdded);
        _changeHandler.Unregister(_corePool, CoreMatcher.LastHurrah, OnLastHurrahAdded);
        _changeHandler.Unregister(_corePool, CoreMatcher.ActiveArea, OnActiveAreaChanged);

        _changeHandler = null;
    }

    public void RegisterForEntityAdded(Pool corePool, IMatcher matcher, Group.GroupChanged changeHandler)
    {
        corePool.GetGroup(matcher).OnEntityAdded += changeHandler;
    }

    public void Unregister(Pool corePool, IMatcher matcher, Group.GroupChanged changeHandler)
    {
        corePool.GetGroup(matcher).OnEntityAdded -= changeHandler;
    }

    private void OnLastHurrahAdded(Group group, Entity entity, int index, IComponent component)
    {
        // Both names come from templates whose placeholder FunnelStepName fills in.
        string funnelStepName = FunnelStepName.InsertLevelNumber("level_{level}_last_hurrah", _levelNumber);
        _tracker.TrackFunnel(funnelStepName); 

        funnelStepName = FunnelStepName.InsertNodeId("node_{nodeId}_last_hurrah", CurrentLevelNodeId());
        _tracker.TrackFunnel(funnelStepName);
    }

    private void OnMovesCountAdded(Group group, Entity entity, int index, IComponent component)
    {
        TrackMoveMade(entity.movesCount.made);

        // State 1 means the active area changed since the last move. The next move report sends
        // the extra step and sets the flag to -1 so the step never repeats.
        if (_activeAreaChanged == 1)
        {
            string funnelActiveAreaStepName = FunnelStepName.InsertNodeId("node_{nodeId}_move_after_digging", CurrentLevelNodeId());
            _tracker.TrackFunnel(funnelActiveAreaStepName);
            _activeAreaChanged = -1;
        }
    }

    private void TrackMoveMade(int movesMade)
    {
        int move = movesMade;
        // The level placeholder is filled first, then the move placeholder in the same string.
        string funnelStepName = FunnelStepName.InsertLevelNumber("level_{level}_move_{move}", _levelNumber);
        funnelStepName = FunnelStepName.InsertMoveNumber(funnelStepName, move);
        _tracker.TrackFunnel(funnelStepName); 

        funnelStepName = FunnelStepName.InsertNodeId("node_{nodeId}_move_{move}", CurrentLevelNodeId());
        funnelStepName = FunnelStepName.InsertMoveNumber(funnelStepName, movesMade);
        _tracker.TrackFunnel(funnelStepName);
    }

    private void OnActiveAreaChanged(Group group, Entity entity, int index, IComponent component)
    {
        // Only the first change moves the flag from 0 to 1, and later changes while it is 1 or -1
        // are ignored.
        if (_activeAreaChanged == 0)
        {
            _activeAreaChanged = 1;
        }
    }

    private string CurrentLevelNodeId()
    {
        // This is read on every event, so the meta pool must hold a game session with a level node
        // whenever these handlers fire.
        return _metaPool.gameSession.levelNode.nodeId;
    }
}
