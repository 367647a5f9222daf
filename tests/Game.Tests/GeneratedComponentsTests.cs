/*
 * The generated Entity and Pool members put components where the pool matchers and the core pool's
 * position index find them.
 */
using System.Linq;
using Entitas;
using Xunit;

public class GeneratedComponentsTests
{
    static Pool NewCorePool()
    {
        return new Pool(CoreComponentIds.TotalComponents, 0, new PoolMetaData("Core Pool", CoreComponentIds.componentNames, CoreComponentIds.componentTypes));
    }

    [Fact]
    public void CoreComponentsAreFoundByCoreMatcher()
    {
        var pool = NewCorePool();
        var follower = pool.CreateEntity().AddGridPosition(new IntVector2(1, 2));
        follower.isFollower = true;
        pool.SetGameOver(Outcome.Won);

        Assert.Same(follower, pool.GetGroup(Matcher.AllOf(CoreMatcher.GridPosition, CoreMatcher.Follower)).GetSingleEntity());
        Assert.Equal(Outcome.Won, pool.GetGroup(CoreMatcher.GameOver).GetSingleEntity().gameOver.outcome);
    }

    [Fact]
    public void MetaComponentsAreFoundByMetaMatcher()
    {
        var pool = new Pool(MetaComponentIds.TotalComponents, 0, new PoolMetaData("Meta Pool", MetaComponentIds.componentNames, MetaComponentIds.componentTypes));
        pool.ReplaceMissionFocus("mission_1");

        Assert.Equal("mission_1", pool.GetGroup(MetaMatcher.MissionFocus).GetSingleEntity().missionFocus.missionId);
    }

    [Fact]
    public void WorldComponentsAreFoundByWorldMatcher()
    {
        var pool = new Pool(WorldComponentIds.TotalComponents, 0, new PoolMetaData("World Pool", WorldComponentIds.componentNames, WorldComponentIds.componentTypes));
        var node = pool.CreateEntity();
        node.hasLevelNodePoint = true;
        pool.isAnimationFlowRunning = true;

        Assert.Same(node, pool.GetGroup(WorldMatcher.LevelNodePoint).GetSingleEntity());
        Assert.True(pool.GetGroup(WorldMatcher.AnimationFlowRunning).GetSingleEntity().isAnimationFlowRunning);
    }

    [Fact]
    public void PositionIndexFollowsAMove()
    {
        var pool = NewCorePool();
        pool.AddCorePoolEntityIndices();
        var gem = pool.CreateEntity().AddGridPosition(new IntVector2(1, 2));

        gem.ReplaceGridPosition(new IntVector2(1, 2) + IntVector2.down);

        Assert.Empty(pool.GetEntitiesWithPosition(new IntVector2(1, 2)));
        Assert.Same(gem, pool.GetEntitiesWithPosition(new IntVector2(1, 1)).Single());
    }

    [Fact]
    public void RemovingFromAPositionLookupLeavesTheIndexWhole()
    {
        var pool = NewCorePool();
        pool.AddCorePoolEntityIndices();
        var cage = pool.CreateEntity().AddGridPosition(new IntVector2(0, 0));

        pool.GetEntitiesWithPosition(new IntVector2(0, 0)).Remove(cage);

        Assert.Contains(cage, pool.GetEntitiesWithPosition(new IntVector2(0, 0)));
    }
}
