/*
 * Listens for GameSession and CheatMode entities added to the meta pool. It keeps the player's
 * last played and last won level data current and forwards round ends and cheating to the tracker.
 * Setup subscribes the handlers and checks the stored player state for tampering once; TearDown
 * removes them, and the two must alternate. By default the class itself does the subscribing, but
 * another handler can be supplied.
 */
using System;
using Entitas;
using UnityEngine;
using NLog;


public class MetaDataTracker : IPoolDataTrackerChangeHandler
{
    private Pool _metaPool;
    private ITracker _tracker;
    private IPoolDataTrackerChangeHandler _changeHandler;

    public void Setup(Pool metaPool, ITracker tracker, IPoolDataTrackerChangeHandler changeHandler = null)
    {
        // A non-null handler marks a Setup that was never torn down; TearDown clears it so Setup
        // can run again.
        if (_changeHandler != null)
        {
            throw new Exception("'Setup()' was called before while 'TearDown()' was never called");
        }

        _tracker = tracker;
        _changeHandler = changeHandler ?? this;
        _metaPool = metaPool;

        _changeHandler.RegisterForEntityAdded(_metaPool, MetaMatcher.GameSession, OnGameSessionAdded);
        _changeHandler.RegisterForEntityAdded(_metaPool, MetaMatcher.CheatMode, OnCheatModeAdded);

        TrackWhenCheater();
    }

    public void TearDown()
    {
        // Must follow Setup, which sets the handler and pool used here.
        _changeHandler.Unregister(_metaPool, MetaMatcher.GameSession, OnGameSessionAdded);
        _changeHandler.Unregister(_metaPool, MetaMatcher.CheatMode, OnCheatModeAdded);

        _changeHandler = null;
    }

    private void TrackWhenCheater()
    {
        if (_metaPool.hasPlayerStateService)
        {
            var playerState = _metaPool.playerStateService.instance.GetPlayerState();
            var cheating = playerState.isConfigTampered;
            if (cheating)
            {
                _tracker.TrackCheater();
            }
        }
    }

    private void OnGameSessionAdded(Group group, Entity entity, int index, IComponent component)
    {
        var gameSession = (GameSessionComponent)component;
        var state = gameSession.state;
        var playerState = _metaPool.playerStateService.instance.GetPlayerState();
        // Open sessions record the last played level and, when present, its objective; Close
        // sessions update the last won level and report the round end.
        if (state == GameSessionState.Open)
        {
            playerState.lastPlayedLevelId = gameSession.levelNode.nodeId;
            playerState.lastPlayedLevelInternal = gameSession.levelNode.levelId;
            if (gameSession.level != null && gameSession.level.objective != null)
            {
                playerState.lastPlayedObjective = gameSession.level.objective.type;
            }
        }
        else if (state == GameSessionState.Close)
        {
            // An outcome of 0 is treated as a win.
            var isLevelWon = gameSession.result.outcome == 0;
            if (isLevelWon)
            {
                playerState.lastWonLevelId = gameSession.levelNode.nodeId;
            }

            _tracker.TrackEndOfRound(gameSession);
        }
    }

    private void OnCheatModeAdded(Group group, Entity entity, int index, IComponent component)
    {
        _tracker.TrackCheater();
    }

    public void RegisterForEntityAdded(Pool pool, IMatcher matcher, Group.GroupChanged changeHandler)
    {
        // Handlers attach to the group's OnEntityAdded event, so they fire only for entities
        // entering the group, not for ones already in it.
        var group = pool.GetGroup(matcher);
        group.OnEntityAdded += changeHandler;
    }

    public void Unregister(Pool pool, IMatcher matcher, Group.GroupChanged changeHandler)
    {
        var group = pool.GetGroup(matcher);
        group.OnEntityAdded -= changeHandler;
    }
}
