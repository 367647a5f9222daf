/*
 * Tests of the vendored Entitas runtime: groups, reactive systems, entity reuse, single-entity
 * groups and the properties text format. The pools are small ones with their own component
 * indices, holding the game's ColorId, Health and Destroy components.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Entitas.Serialization.Configuration;
using Xunit;

public class EntitasTests
{
    const int ColorId = 0, Health = 1, Destroy = 2;

    static Pool NewPool()
    {
        return new Pool(3, 0, new PoolMetaData("Test Pool", new[] { "ColorId", "Health", "Destroy" },
            new[] { typeof(ColorIdComponent), typeof(HealthComponent), typeof(DestroyComponent) }));
    }

    static Entity CreateEntity(Pool pool, int? color, int? health = null, bool destroy = false)
    {
        var entity = pool.CreateEntity();
        if (color != null) entity.AddComponent(ColorId, new ColorIdComponent { value = color.Value });
        if (health != null) entity.AddComponent(Health, new HealthComponent { value = health.Value });
        if (destroy) entity.AddComponent(Destroy, new DestroyComponent());
        return entity;
    }

    [Fact]
    public void GroupMembershipFollowsAddReplaceAndRemove()
    {
        var pool = NewPool();
        var group = pool.GetGroup(Matcher.AllOf(ColorId).NoneOf(Destroy));
        var added = 0;
        group.OnEntityAdded += (g, e, index, component) => added++;
        var entity = CreateEntity(pool, 1);

        Assert.Same(group, pool.GetGroup(Matcher.AllOf(ColorId).NoneOf(Destroy)));
        Assert.Equal(new[] { entity }, group.GetEntities());
        entity.ReplaceComponent(ColorId, new ColorIdComponent { value = 2 });
        Assert.Equal(new[] { entity }, group.GetEntities());
        Assert.Equal(2, added);
        entity.AddComponent(Destroy, new DestroyComponent());
        Assert.Empty(group.GetEntities());
        entity.RemoveComponent(Destroy);
        Assert.Equal(1, group.count);
        entity.RemoveComponent(ColorId);
        Assert.Equal(0, group.count);
    }

    class ColorChangedSystem : ISetPool, IReactiveSystem, IEnsureComponents, IExcludeComponents
    {
        Pool _pool;
        public readonly List<List<Entity>> runs = new List<List<Entity>>();

        public TriggerOnEvent trigger
        {
            get
            {
                if (_pool == null) throw new InvalidOperationException("trigger read before SetPool");
                return Matcher.AllOf(ColorId).OnEntityAdded();
            }
        }
        public IMatcher ensureComponents { get { return Matcher.AllOf(Health); } }
        public IMatcher excludeComponents { get { return Matcher.AllOf(Destroy); } }
        public void SetPool(Pool pool) { _pool = pool; }
        public void Execute(List<Entity> entities) { runs.Add(new List<Entity>(entities)); }
    }

    [Fact]
    public void ReactiveSystemSeesEachCollectedEntityOnceFilteredByEnsureAndExclude()
    {
        var pool = NewPool();
        var subsystem = new ColorChangedSystem();
        var system = (IExecuteSystem)pool.CreateSystem(subsystem);
        var wanted = CreateEntity(pool, 1, health: 3);
        wanted.ReplaceComponent(ColorId, new ColorIdComponent { value = 2 });
        CreateEntity(pool, 1, health: 3, destroy: true);
        CreateEntity(pool, 1);

        system.Execute();
        system.Execute();

        Assert.Equal(new[] { wanted }, Assert.Single(subsystem.runs));
    }

    [Fact]
    public void RetainedEntityIsNotReusedUntilReleasedAndResetRefusesIt()
    {
        var pool = NewPool();
        var owner = new object();
        var entity = CreateEntity(pool, 1);
        entity.Retain(owner);
        pool.DestroyEntity(entity);

        Assert.NotSame(entity, pool.CreateEntity());
        Assert.Throws<PoolStillHasRetainedEntitiesException>(() => pool.Reset());
        entity.Release(owner);
        Assert.Same(entity, pool.CreateEntity());
    }

    [Fact]
    public void SingleEntityGroupWithTwoEntitiesThrows()
    {
        var pool = NewPool();
        var group = pool.GetGroup(Matcher.AllOf(Health));
        Assert.Null(group.GetSingleEntity());
        var first = CreateEntity(pool, null, health: 1);
        Assert.Same(first, group.GetSingleEntity());
        CreateEntity(pool, null, health: 2);

        Assert.Throws<GroupSingleEntityException>(() => group.GetSingleEntity());
    }

    [Fact]
    public void PropertiesReadsKeysAndValuesAsLocalizationUsesThem()
    {
        var properties = new Properties(
            "# a comment = no text\r\n" +
            "common.continue = Continue\r\n" +
            "appinfo = Player id: {sbsId}\\nVersion: {version}\n");

        Assert.Equal("Continue", properties["common.continue"]);
        Assert.Equal("Player id: {sbsId}\nVersion: {version}", properties["appinfo"]);
        Assert.True(properties.HasKey("common.continue"));
        Assert.False(properties.HasKey("# a comment"));
        Assert.Throws<KeyNotFoundException>(() => properties["common.quit"]);
    }
}
