/*
 * A mission system of the world map makes its mission when its trigger fires on a node entity,
 * and does not make one whose id the player already finished.
 */
using System.Linq;
using Entitas;
using Xunit;

public class MissionTests
{
    /// <summary>
    /// Builds a new world pool holding one locked companion node "c1_2" and runs the system once
    /// for "world_2" with the given player state.
    /// </summary>
    static Pool ReachCompanionNode(PlayerState playerState)
    {
        var worldPool = new Pool(WorldComponentIds.TotalComponents, 0, new PoolMetaData("World Pool", WorldComponentIds.componentNames, WorldComponentIds.componentTypes));
        var system = (IExecuteSystem)worldPool.CreateSystem(new CreateUnlockCompanionNodeByReachingNewWorldSystem(playerState, "world_2"));
        worldPool.CreateEntity()
            .AddCompanionNode(new CompanionNode { nodeId = "c1_2", companion = CompanionType.Companion1_2 })
            .AddTimerNodeState(new TimerNodeState { current = TimerNodeState.States.Locked });
        system.Execute();
        return worldPool;
    }

    [Fact]
    public void ReachingACompanionNodeCreatesACrossWorldMissionToUnlockItOnce()
    {
        // The player state starts empty, so no mission is finished yet.
        var playerState = new PlayerState(new LocalPlayerState(), new SynchronizedPlayerState());

        var mission = ReachCompanionNode(playerState).GetEntities(WorldMatcher.Mission).Single().mission;

        // The id is "mission.unlockcompanionnode." followed by the node id.
        Assert.Equal("mission.unlockcompanionnode.c1_2", mission.id);
        Assert.Equal(MissionType.UnlockCompanionNode, mission.type);
        Assert.Equal("world_2", mission.observedWorldId);
        Assert.Equal("Companion1_2", mission.additionalData["companion"]);
        Assert.True(mission.persistent);
        Assert.Equal(MissionChangedState.Added, mission.changed);
        // Once that id is in finishedMissions, a fresh pool with the same node gets no mission.
        playerState.finishedMissions.Add(mission.id);
        Assert.Empty(ReachCompanionNode(playerState).GetEntities(WorldMatcher.Mission));
    }
}
