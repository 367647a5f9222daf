/*
 * Marks missions as retained until the level node configured for them has been won. Initialize
 * checks every mission that is not yet retained, and the same check runs for each mission added to
 * that group later. The check prefers the live level node entity. It falls back to the saved
 * player state only when no entity has that node id.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;

public class TutorialHideMissionSystem : ISetPool, IInitializeSystem
{
    Entitas.Pool _worldPool;

    PlayerState _playerState;

    Dictionary<string, string> _missionStartOverrides;

    public TutorialHideMissionSystem(PlayerState playerState, Dictionary<string, string> missionStartOverrides)
    {
        _playerState = playerState;

        _missionStartOverrides = missionStartOverrides;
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

        // When the map is null or the mission has no override, the mission is never retained by
        // this system.
        if (_missionStartOverrides == null || !_missionStartOverrides.ContainsKey(missionId))
        {
            return;
        }

        bool nodeFinished = false;
        string levelNodeId = _missionStartOverrides[missionId];

        var levelNodeEntity = _worldPool.GetEntities(WorldMatcher.LevelNode).FirstOrDefault(e => e.levelNode.instance.nodeId == levelNodeId);

        if (levelNodeEntity != null)
        {
            // A Won entity still counts as unfinished while it also carries a
            // PreviousLevelNodeState component.
            nodeFinished = levelNodeEntity.levelNodeState.nodeState.current == LevelNodeState.States.Won && !levelNodeEntity.hasPreviousLevelNodeState;
        }
        else if (_playerState.levelNodeStates.ContainsKey(levelNodeId))
        {
            nodeFinished = _playerState.levelNodeStates[levelNodeId].current == LevelNodeState.States.Won;
        }
            
        // This branch is also reached when neither an entity nor a saved state exists for the node
        // id, so such missions are retained.
        if (!nodeFinished)
        {
            NLog.Log.Info("Retain mission " + missionId);

            missionEntity.isMissionRetained = true;
        }
    }
}
