/*
 * A tutorial variant of the finish-exit-node mission, fired by a
 * TutorialCreateFinishExitNodeMission flag instead of the base trigger. It requires a game session
 * in the meta pool and a passing HasAtLeastOnExitItem check.
 */
using System.Collections.Generic;
using Entitas;

public class TutorialCreateFinishExitNodeMissionSystem : CreateFinishExitNodeMissionSystem
{
  public TutorialCreateFinishExitNodeMissionSystem(Pool metaPool, PlayerState playerState, string worldId) : base(metaPool, playerState, worldId)
  {
  }

  public override TriggerOnEvent trigger
  {
    get { return WorldMatcher.TutorialCreateFinishExitNodeMission.OnEntityAdded(); }
  }

  protected override bool ShouldTriggerMission(Entity entity, Pool worldPool)
  {
    return _metaPool.hasGameSession && HasAtLeastOnExitItem();
  }

  public override void CreateMission(Entity e, List<string> existingCrossWorldMissions)
  {
    // Clears the flag first, so a later re-add of it fires this system again; after the base
    // creates the mission, its id becomes the meta pool's mission focus.
    e.isTutorialCreateFinishExitNodeMission = false;

    base.CreateMission(e, existingCrossWorldMissions);

    _metaPool.ReplaceMissionFocus(GetMissionId(e));
  }
}
