/*
 * Keeps the player state's cross-world mission list in step with mission entities in the world
 * pool. The meta pool arrives through the constructor and the world pool through SetPool, and both
 * are needed before Initialize. Initialize first creates one persistent entity per saved mission
 * and only then subscribes to the group's add and remove events.
 */
using System.Linq;
using Entitas;
using Timber;

public class PersistentMissionsSystem : ISetPool, IInitializeSystem
{
    private Pool _metaPool;
    private Pool _worldPool;

    private PlayerState _playerState;

    public PersistentMissionsSystem(Pool metaPool)
    {
        _metaPool = metaPool;
    }

    //set world pool
    public void SetPool(Pool worldPool)
    {
        _worldPool = worldPool;
    }

    public void Initialize()
    {
        _playerState = _metaPool.playerStateService.instance.GetPlayerState();

        foreach (var mission in _playerState.crossWorldMissions)
        {
            _worldPool.CreateEntity().AddMission(mission, MissionChangedState.None, 0, true);
        }

        _worldPool.GetGroup(WorldMatcher.Mission).OnEntityAdded += SaveMission;
        _worldPool.GetGroup(WorldMatcher.Mission).OnEntityRemoved += DeleteMission;
    }

    private void SaveMission(Group @group, Entity entity, int index, IComponent component)
    {
        if (!entity.mission.persistent)
            return;

        Mission mission = entity.mission.instance;

        // Only persistent missions are saved, and a mission whose id is already listed is skipped.
        if (_playerState.crossWorldMissions.All(m => m.id != mission.id))
            _playerState.crossWorldMissions.AddIfNotAlreadyPresent(mission);
    }

    private void DeleteMission(Group @group, Entity entity, int index, IComponent component)
    {
        // Reads the removed component from the handler argument and drops every saved mission with
        // its id.
        if (((MissionComponent) component).persistent)
            _playerState.crossWorldMissions.RemoveAll(
                m => m.id == ((MissionComponent) component).instance.id
            );
    }
}
