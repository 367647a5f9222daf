/*
 * Records and removes finished missions. It reacts to entities that gain both Mission and
 * MissionFinished. For each one it logs the mission id, adds it to the player's finished list and
 * destroys the entity. SetPool must run before Execute, since the destroy call uses the stored
 * world pool.
 */
using System.Collections.Generic;
using Entitas;

public class SaveFinishedMissionSystem : ISetPool, IReactiveSystem, IEnsureComponents
{
  private PlayerState _playerState;
  private Pool _worldPool;

  public SaveFinishedMissionSystem(PlayerState playerState)
  {
    _playerState = playerState;
  }

  public TriggerOnEvent trigger
  {
    get { return Matcher.AllOf(WorldMatcher.Mission, WorldMatcher.MissionFinished).OnEntityAdded(); }
  }

  public IMatcher ensureComponents
  {
    get { return WorldMatcher.Mission; }
  }

  public void SetPool(Pool worldPool)
  {
    _worldPool = worldPool;
  }

  public void Execute(List<Entity> entities)
  {
    foreach (Entity entity in entities)
    {
      RemoveMission(entity);
    }
  }

  private void RemoveMission(Entity entity)
  {
    // The id is read before DestroyEntity, because the entity's components are gone afterwards.
    var missionId = entity.mission.id;
    NLog.Log.Info("Finished mission: " + missionId);
    Alsanor.Services.ErrorAnalytics.ErrorAnalytics.AddBreadcrumb("Finished mission: " + missionId);
    _playerState.finishedMissions.AddIfNotAlreadyPresent(missionId, false);
    _worldPool.DestroyEntity(entity);
  }
}
