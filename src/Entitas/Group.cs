/*
 * The live set of a pool's entities that match one matcher. The pool keeps it current as
 * components change; the group retains each member and raises OnEntityAdded, OnEntityRemoved and,
 * for a replaced component, OnEntityUpdated (after a removed/added pair, so a replace looks like
 * a fresh add to listeners of OnEntityAdded). GetEntities hands out one cached array until the
 * membership changes.
 */
using System.Collections.Generic;

namespace Entitas
{
    public class Group
    {
        public delegate void GroupChanged(Group group, Entity entity, int index, IComponent component);
        public delegate void GroupUpdated(Group group, Entity entity, int index, IComponent previousComponent, IComponent newComponent);

        public event GroupChanged OnEntityAdded;
        public event GroupChanged OnEntityRemoved;
        public event GroupUpdated OnEntityUpdated;

        private readonly IMatcher _matcher;
        private readonly HashSet<Entity> _entities = new HashSet<Entity>(EntityEqualityComparer.comparer);
        private Entity[] _entitiesCache;

        public Group(IMatcher matcher)
        {
            _matcher = matcher;
        }

        public int count { get { return _entities.Count; } }

        public Entity[] GetEntities()
        {
            if (_entitiesCache == null)
            {
                _entitiesCache = new Entity[_entities.Count];
                _entities.CopyTo(_entitiesCache);
            }
            return _entitiesCache;
        }

        public bool ContainsEntity(Entity entity)
        {
            return _entities.Contains(entity);
        }

        // Null for an empty group; more than one member is an error.
        public Entity GetSingleEntity()
        {
            if (_entities.Count > 1)
            {
                throw new GroupSingleEntityException("Cannot get the single entity from " + this + "!",
                    "It holds " + _entities.Count + " entities.");
            }
            return _entities.Count == 1 ? GetEntities()[0] : null;
        }

        public override string ToString()
        {
            return "Group(" + _matcher + ")";
        }

        // Joins or leaves by the matcher without raising events. Returns +1 when the entity joined,
        // -1 when it left and 0 otherwise; a leaving entity stays retained until Announce.
        internal int Update(Entity entity)
        {
            if (entity._isEnabled && _matcher.Matches(entity))
            {
                if (!_entities.Add(entity))
                {
                    return 0;
                }
                _entitiesCache = null;
                entity.Retain(this);
                return 1;
            }
            if (!_entities.Remove(entity))
            {
                return 0;
            }
            _entitiesCache = null;
            return -1;
        }

        // Raises the event for a change Update reported, and lets go of an entity that left.
        internal void Announce(int change, Entity entity, int index, IComponent component)
        {
            if (change > 0 && OnEntityAdded != null)
            {
                OnEntityAdded(this, entity, index, component);
            }
            else if (change < 0)
            {
                if (OnEntityRemoved != null)
                {
                    OnEntityRemoved(this, entity, index, component);
                }
                entity.Release(this);
            }
        }

        internal void UpdateEntity(Entity entity, int index, IComponent previousComponent, IComponent newComponent)
        {
            if (!_entities.Contains(entity))
            {
                return;
            }
            if (OnEntityRemoved != null)
            {
                OnEntityRemoved(this, entity, index, previousComponent);
            }
            if (OnEntityAdded != null)
            {
                OnEntityAdded(this, entity, index, newComponent);
            }
            if (OnEntityUpdated != null)
            {
                OnEntityUpdated(this, entity, index, previousComponent, newComponent);
            }
        }

        // Used by Pool.ClearGroups: the group stops reporting and releases its members.
        internal void Clear()
        {
            OnEntityAdded = null;
            OnEntityRemoved = null;
            OnEntityUpdated = null;
            foreach (var entity in _entities)
            {
                entity.Release(this);
            }
            _entities.Clear();
            _entitiesCache = null;
        }
    }
}
