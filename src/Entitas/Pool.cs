/*
 * A pool owns its entities and the groups over them. It numbers entities as it creates them,
 * keeps every group current as components change (all groups first, then their events), and on
 * destroy strips the entity and keeps it aside until its last owner releases it, after which it
 * is handed out again. Groups are cached per matcher, entity indices are kept by name, and
 * CreateSystem gives a system its pool and wraps a reactive one in a ReactiveSystem.
 * PoolMetaData holds the pool's name and component names; Entitas.Pools is the type ISetPools
 * receives.
 */
using System;
using System.Collections.Generic;

namespace Entitas
{
    public partial class Pool
    {
        public delegate void PoolChanged(Pool pool, Entity entity);

        public event PoolChanged OnEntityCreated;

        private readonly int _totalComponents;
        private readonly PoolMetaData _metaData;
        private readonly Stack<IComponent>[] _componentPools;
        private readonly HashSet<Entity> _entities = new HashSet<Entity>(EntityEqualityComparer.comparer);
        private readonly HashSet<Entity> _retainedEntities = new HashSet<Entity>(EntityEqualityComparer.comparer);
        private readonly Stack<Entity> _reusableEntities = new Stack<Entity>();
        private readonly Dictionary<IMatcher, Group> _groups = new Dictionary<IMatcher, Group>();
        private readonly List<Group>[] _groupsForIndex;
        private readonly Dictionary<string, IEntityIndex> _entityIndices = new Dictionary<string, IEntityIndex>();
        private Entity[] _entitiesCache;
        private int _creationIndex;

        public Pool(int totalComponents, int startCreationIndex, PoolMetaData metaData)
        {
            _totalComponents = totalComponents;
            _creationIndex = startCreationIndex;
            _metaData = metaData;
            _componentPools = new Stack<IComponent>[totalComponents];
            _groupsForIndex = new List<Group>[totalComponents];
        }

        public PoolMetaData metaData { get { return _metaData; } }

        public Entity CreateEntity()
        {
            Entity entity;
            if (_reusableEntities.Count > 0)
            {
                entity = _reusableEntities.Pop();
            }
            else
            {
                entity = new Entity(_totalComponents, _componentPools, _metaData);
                entity.OnComponentAdded += UpdateGroups;
                entity.OnComponentRemoved += UpdateGroups;
                entity.OnComponentReplaced += UpdateGroups;
                entity.OnEntityReleased += Reuse;
            }
            entity._isEnabled = true;
            entity._creationIndex = _creationIndex++;
            entity.Retain(this);
            _entities.Add(entity);
            _entitiesCache = null;
            if (OnEntityCreated != null)
            {
                OnEntityCreated(this, entity);
            }
            return entity;
        }

        public void DestroyEntity(Entity entity)
        {
            if (!_entities.Remove(entity))
            {
                throw new PoolDoesNotContainEntityException("Could not destroy " + entity + "!",
                    "It does not belong to " + this + ", or it was destroyed already.");
            }
            _entitiesCache = null;
            entity.Destroy();
            // Waits here until released by its other owners; Reuse takes it from here.
            _retainedEntities.Add(entity);
            entity.Release(this);
        }

        public bool HasEntity(Entity entity)
        {
            return _entities.Contains(entity);
        }

        public Entity[] GetEntities()
        {
            if (_entitiesCache == null)
            {
                _entitiesCache = new Entity[_entities.Count];
                _entities.CopyTo(_entitiesCache);
            }
            return _entitiesCache;
        }

        public Entity[] GetEntities(IMatcher matcher)
        {
            return GetGroup(matcher).GetEntities();
        }

        public Group GetGroup(IMatcher matcher)
        {
            Group group;
            if (_groups.TryGetValue(matcher, out group))
            {
                return group;
            }
            group = new Group(matcher);
            foreach (var entity in GetEntities())
            {
                group.Update(entity);
            }
            _groups.Add(matcher, group);
            foreach (var index in matcher.indices)
            {
                (_groupsForIndex[index] ?? (_groupsForIndex[index] = new List<Group>())).Add(group);
            }
            return group;
        }

        public void ClearGroups()
        {
            foreach (var group in _groups.Values)
            {
                group.Clear();
            }
            _groups.Clear();
            Array.Clear(_groupsForIndex, 0, _groupsForIndex.Length);
        }

        // Destroys every entity and numbers new ones from 0 again. Throws
        // PoolStillHasRetainedEntitiesException, with the creation index left as it was, while
        // destroyed entities are still retained by other owners.
        public void Reset()
        {
            foreach (var entity in GetEntities())
            {
                DestroyEntity(entity);
            }
            if (_retainedEntities.Count != 0)
            {
                throw new PoolStillHasRetainedEntitiesException(this + " still has " + _retainedEntities.Count + " retained entities!",
                    "Every owner should release the entities it retained before the pool is reset.");
            }
            _creationIndex = 0;
        }

        public void AddEntityIndex(string name, IEntityIndex entityIndex)
        {
            if (_entityIndices.ContainsKey(name))
            {
                throw new EntitasException("Cannot add entity index '" + name + "' to " + this + "!",
                    "An index with that name exists already.");
            }
            _entityIndices.Add(name, entityIndex);
        }

        public IEntityIndex GetEntityIndex(string name)
        {
            IEntityIndex entityIndex;
            if (!_entityIndices.TryGetValue(name, out entityIndex))
            {
                throw new EntitasException("Cannot get entity index '" + name + "' from " + this + "!",
                    "No index with that name was added.");
            }
            return entityIndex;
        }

        public void DeactivateAndRemoveEntityIndices()
        {
            foreach (var entityIndex in _entityIndices.Values)
            {
                entityIndex.Deactivate();
            }
            _entityIndices.Clear();
        }

        // Hands the system this pool, then wraps it when it is reactive. A reactive system's
        // triggers are read only here, after SetPool.
        public ISystem CreateSystem(ISystem system)
        {
            var setPool = system as ISetPool;
            if (setPool != null)
            {
                setPool.SetPool(this);
            }
            var reactiveSystem = system as IReactiveSystem;
            if (reactiveSystem != null)
            {
                return new ReactiveSystem(this, reactiveSystem);
            }
            var multiReactiveSystem = system as IMultiReactiveSystem;
            if (multiReactiveSystem != null)
            {
                return new ReactiveSystem(this, multiReactiveSystem);
            }
            return system;
        }

        public override string ToString()
        {
            return _metaData != null ? _metaData.poolName : "Pool";
        }

        private void UpdateGroups(Entity entity, int index, IComponent component)
        {
            var groups = _groupsForIndex[index];
            if (groups == null)
            {
                return;
            }
            // Every group is brought up to date before any listener hears of the change.
            var changes = new int[groups.Count];
            for (int i = 0; i < changes.Length; i++)
            {
                changes[i] = groups[i].Update(entity);
            }
            for (int i = 0; i < changes.Length; i++)
            {
                groups[i].Announce(changes[i], entity, index, component);
            }
        }

        private void UpdateGroups(Entity entity, int index, IComponent previousComponent, IComponent newComponent)
        {
            var groups = _groupsForIndex[index];
            if (groups == null)
            {
                return;
            }
            // A listener may create groups; those are up to date already.
            for (int i = 0, n = groups.Count; i < n; i++)
            {
                groups[i].UpdateEntity(entity, index, previousComponent, newComponent);
            }
        }

        private void Reuse(Entity entity)
        {
            _retainedEntities.Remove(entity);
            _reusableEntities.Push(entity);
        }
    }

    public class PoolMetaData
    {
        public readonly string poolName;
        public readonly string[] componentNames;

        // The game passes its component types as well; nothing reads them.
        public PoolMetaData(string poolName, string[] componentNames, Type[] componentTypes)
        {
            this.poolName = poolName;
            this.componentNames = componentNames;
        }
    }

    // What ISetPools receives; no system in the game asks for it.
    public partial class Pools
    {
    }
}
