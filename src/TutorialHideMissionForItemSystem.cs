/*
 * Marks missions as retained while the player holds none of the resource configured for them.
 * Initialize checks every mission entity that is not yet retained. It then attaches the same check
 * to that group's OnEntityAdded, so missions added later are checked too. Missions without an
 * entry in the override map are left alone.
 */
using System.Collections.Generic;
using Entitas;

public class TutorialHideMissionForItemSystem : ISetPool, IInitializeSystem
{
    Entitas.Pool _worldPool;
    Entitas.Pool _metaPool;

    Dictionary<string, ResourceType> _missionItemStartOverrides;

    public TutorialHideMissionForItemSystem(Entitas.Pool metaPool, Dictionary<string, ResourceType> missionItemStartOverrides)
    {
        _metaPool = metaPool;

        _missionItemStartOverrides = missionItemStartOverrides;
    }

    public void SetPool(Entitas.Pool worldPool)
    {
        _worldPool = worldPool;
    }

    public void Initialize()
    {
        var missionGroup = _worldPool.GetGroup(Matcher.AllOf(WorldMatcher.Mission).NoneOf(WorldMatcher.MissionRetained));
        var entities = missionGroup.GetEntities();

        foreach (var entity in entities)
        {
            HideOverridenMissions(entity);
        }

        missionGroup.OnEntityAdded += (group, entity, index, component) =>
        {
            HideOverridenMissions(entity);
        };
    }

    void HideOverridenMissions(Entity missionEntity)
    {
        MissionComponent missionComponent = missionEntity.mission;

        string missionId = missionComponent.id;

        if (_missionItemStartOverrides.ContainsKey(missionId))
        {
            ResourceType missionItem = _missionItemStartOverrides[missionId];

            // An amount of zero or below counts as lacking the item. One or more leaves the
            // mission untouched.
            int itemAmount = _metaPool.GetResource(missionItem);

            if (itemAmount < 1)
            {
                NLog.Log.Info("Retain mission " + missionId);

                // Setting the flag takes the entity out of missionGroup, because that group
                // excludes MissionRetained.
                missionEntity.isMissionRetained = true;
            }            
        }        
    }
}
