/*
 * Releases held-back missions when the finished session rewarded a configured item type. The
 * constructor inverts the mission-to-item map into item-to-missions. Execute runs when an
 * animation state is added and acts only when the queue head is ShowMissionSlider and the session
 * has rewards.
 */
using Entitas;
using Fabric;
using Lambda;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TutorialShowRetainedMissionForItemSystem : IReactiveSystem, ISetPool
{
    /// <summary>
    /// A null input leaves this empty, so no mission is ever released; several missions can share
    /// one item type.
    /// </summary>
    private Dictionary<ResourceType, List<string>> _reverseMissionStartOverrides;
    private Pool _metaPool;
    private Pool _worldPool;

    public TutorialShowRetainedMissionForItemSystem( Pool metaPool, Dictionary<string, ResourceType> missionItemStartOverrides )
    {
        _metaPool = metaPool;
        _reverseMissionStartOverrides = new Dictionary<ResourceType, List<string>>();
        if( missionItemStartOverrides != null )
        {
            foreach( var kv in missionItemStartOverrides )
            {
                _reverseMissionStartOverrides.AddElementToList( kv.Value, kv.Key );
            }
        }
    }

    public TriggerOnEvent trigger { get { return WorldMatcher.WorldMapAnimationState.OnEntityAdded(); } }

    public void SetPool( Pool worldPool ) { _worldPool = worldPool; }

    public void Execute( List<Entity> entities )
    {
        if( _worldPool.hasWorldMapAnimationState
            && _worldPool.worldMapAnimationState.queue.Peek() == WorldMapAnimationState.ShowMissionSlider
            && _metaPool.hasGameSession
            && _metaPool.gameSession.rewards != null )
        {
            var retainedMissions = _worldPool.GetEntities( Matcher.AllOf( WorldMatcher.Mission, WorldMatcher.MissionRetained ) );

            foreach( var win in _metaPool.gameSession.rewards )
            {
                // Reward types with no configured missions are skipped; the reward amount is not
                // checked.
                if( _reverseMissionStartOverrides.ContainsKey( win.Key ) )
                {
                    foreach( var id in _reverseMissionStartOverrides[win.Key] )
                    {
                        foreach( var r in retainedMissions.Where( e => e.mission.id == id ) )
                        {
                            NLog.Log.Info( "Release mission " + id );
                            // The mission is marked Added and no longer retained, so it is treated
                            // as newly added.
                            r.mission.changed = MissionChangedState.Added;
                            r.isMissionRetained = false;
                        }
                    }
                }
            }
        }
    }
}
