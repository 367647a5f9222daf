/*
 * A mission system of the world map makes its mission when its trigger fires on a node entity,
 * and does not make one whose id the player already finished.
 */
using System.Linq;
using Entitas;
using Xunit;

public class MissionTests
{
    static Pool NewWorldPool()
    {
        return new Pool(WorldComponentIds.TotalComponents, 0, new PoolMetaData("World Pool", WorldComponentIds.componentNames, WorldComponentIds.componentTypes));
    }

    static void ReachCompanionNode(Pool worldPool, PlayerState playerState)
    {
        var system = (IExecuteSystem)worldPool.CreateSystem(new CreateUnlockCompanionNodeByReachingNewWorldSystem(playerState, "world_2"));
        worldPool.CreateEntity()
            .AddCompanionNode(new CompanionNode { nodeId = "c1_2", companion = CompanionType.Companion1_2 })
            .AddTimerNodeState(new TimerNodeState { current = TimerNodeState.States.Locked });
        system.Execute();
    }

    [Fact]
    public void ReachingACompanionNodeCreatesACrossWorldMissionToUnlockIt()
    {
        var worldPool = NewWorldPool();
        var playerState = new PlayerState(new LocalPlayerState(), new SynchronizedPlayerState());

        ReachCompanionNode(worldPool, playerState);

        var mission = worldPool.GetEntities(WorldMatcher.Mission).Single().mission;
        Assert.Equal("mission.unlockcompanionnode.c1_2", mission.id);
        Assert.Equal(MissionType.UnlockCompanionNode, mission.type);
        Assert.Equal("world_2", mission.observedWorldId);
        Assert.Equal("Companion1_2", mission.additionalData["companion"]);
        Assert.True(mission.persistent);
        Assert.Equal(MissionChangedState.Added, mission.changed);
    }

    [Fact]
    public void AFinishedMissionIsNotCreatedAgain()
    {
        var worldPool = NewWorldPool();
        var playerState = new PlayerState(new LocalPlayerState(), new SynchronizedPlayerState());
        playerState.finishedMissions.Add("mission.unlockcompanionnode.c1_2");

        ReachCompanionNode(worldPool, playerState);

        Assert.Empty(worldPool.GetEntities(WorldMatcher.Mission));
    }
}
