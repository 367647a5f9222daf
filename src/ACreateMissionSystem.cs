/*
 * Base of the systems that create a mission when a world node's state changes. trigger and
 * ensureComponents pick the node entities, ShouldTriggerMission decides for each one, and the other
 * overrides give the pieces of the mission. A mission whose id is already in the world pool, among
 * the saved cross-world missions or among the finished missions is not made again.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;

public abstract class ACreateMissionSystem : IReactiveSystem, IEnsureComponents, ISetPool
{
    private readonly PlayerState _playerState;
    private readonly string _worldId;
    private Pool _worldPool;

    protected ACreateMissionSystem(PlayerState playerState, string worldId)
    {
        _playerState = playerState;
        _worldId = worldId;
    }

    protected PlayerState playerState { get { return _playerState; } }
    protected string worldId { get { return _worldId; } }
    protected Pool worldPool { get { return _worldPool; } }

    public abstract TriggerOnEvent trigger { get; }
    public abstract IMatcher ensureComponents { get; }

    protected abstract MissionType missionType { get; }
    protected abstract bool isCrossWorldMission { get; }

    protected abstract bool ShouldTriggerMission(Entity entity, Pool worldPool);
    protected abstract bool MarkMissionAsNew(Entity entity, Pool worldPool);
    protected abstract string GetWorldNodeIdToObserve(Entity entity, Pool worldPool);
    protected abstract Dictionary<ResourceType, int> GetCosts(Entity entity, Pool worldPool);
    protected abstract Dictionary<string, string> GetAdditionalData(Entity entity, Pool worldPool);

    /// <summary>
    /// Missions watch a node of this world unless an override names another world.
    /// </summary>
    protected virtual string GetWorldIdToObserve(Entity entity, Pool worldPool)
    {
        return _worldId;
    }

    /// <summary>
    /// For a FinishExitNode mission watching "exit_1", this gives "mission.finishexitnode.exit_1".
    /// </summary>
    protected virtual string GetMissionId(Entity entity)
    {
        return string.Format("mission.{0}.{1}", missionType.ToString().ToLower(), GetWorldNodeIdToObserve(entity, _worldPool));
    }

    public void SetPool(Pool pool)
    {
        _worldPool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        var existingCrossWorldMissions = _playerState.crossWorldMissions.Select(m => m.id).ToList();
        foreach (var e in entities)
        {
            if (ShouldTriggerMission(e, _worldPool) && IsNewMission(GetMissionId(e), existingCrossWorldMissions))
            {
                CreateMission(e, existingCrossWorldMissions);
            }
        }
    }

    /// <summary>
    /// Overrides may call this later than Execute (e.g. after a dialog), so the id is checked again.
    /// </summary>
    public virtual void CreateMission(Entity e, List<string> existingCrossWorldMissions)
    {
        var id = GetMissionId(e);
        if (!IsNewMission(id, existingCrossWorldMissions))
        {
            return;
        }

        var mission = new Mission(id, GetWorldIdToObserve(e, _worldPool), GetWorldNodeIdToObserve(e, _worldPool),
            missionType, GetCosts(e, _worldPool), GetAdditionalData(e, _worldPool));
        var changed = MarkMissionAsNew(e, _worldPool) ? MissionChangedState.Added : MissionChangedState.None;
        _worldPool.CreateEntity().AddMission(mission, changed, 0, isCrossWorldMission);

        if (isCrossWorldMission)
        {
            existingCrossWorldMissions.Add(id);
        }
    }

    private bool IsNewMission(string id, List<string> existingCrossWorldMissions)
    {
        return !existingCrossWorldMissions.Contains(id)
            && !_playerState.finishedMissions.Contains(id)
            && _worldPool.GetEntities(WorldMatcher.Mission).All(m => m.mission.id != id);
    }
}
