/*
 * Releases held-back missions when the player wins a configured level node and the node has no
 * previous state. The constructor inverts the mission-to-node map into node-to-missions. Execute
 * runs on level node state or previous-state changes and releases every retained mission listed
 * for a qualifying node.
 */
using Entitas;
using Fabric;
using Lambda;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TutorialShowRetainedMissionSystem : IMultiReactiveSystem, ISetPool
{
    /// <summary>
    /// For example, {m1: l5, m2: l5} becomes {l5: [m1, m2]}, so winning l5 releases both.
    /// </summary>
    private Dictionary<string, List<string>> _reverseMissionStartOverrides;
    private Pool _worldPool;

    public TutorialShowRetainedMissionSystem( Dictionary<string, string> missionStartOverrides )
    {
        _reverseMissionStartOverrides = new Dictionary<string, List<string>>();
        if( missionStartOverrides != null )
        {
            foreach( var kv in missionStartOverrides )
            {
                _reverseMissionStartOverrides.AddElementToList( kv.Value, kv.Key );
            }
        }
    }

    public TriggerOnEvent[] triggers
    {
        get
        {
            return new[]
            {
                WorldMatcher.LevelNodeState.OnEntityAdded(),
                WorldMatcher.PreviousLevelNodeState.OnEntityAddedOrRemoved()
            };
        }
    }

    public void SetPool( Pool worldPool ) { _worldPool = worldPool; }

    public void Execute( List<Entity> entities )
    {
        // Fetched once per call; missions are matched by id against this array.
        var retainedMissions = _worldPool.GetEntities( Matcher.AllOf( WorldMatcher.Mission, WorldMatcher.MissionRetained ) );

        foreach( var e in entities )
        {
            var nodeId = e.levelNode.instance.nodeId;
            if( _reverseMissionStartOverrides.ContainsKey( nodeId ) && CanLevelNodeUnlockMission( e ) )
            {
                foreach( var id in _reverseMissionStartOverrides[nodeId] )
                {
                    foreach( var r in retainedMissions.Where( entity => entity.mission.id == id ) )
                    {
                        NLog.Log.Info( "Release mission " + id );
                        r.mission.changed = MissionChangedState.Added;
                        r.isMissionRetained = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// A node counts only when its current state is Won and it carries no previous state; the
    /// trigger on previous-state removal lets the check run once that state is gone.
    /// </summary>
    private static bool CanLevelNodeUnlockMission( Entity entity ) { return entity.levelNodeState.nodeState.current == LevelNodeState.States.Won && !entity.hasPreviousLevelNodeState; }
}
