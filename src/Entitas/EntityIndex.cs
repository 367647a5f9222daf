/*
 * Looks up a group's entities by a key taken from each entity, kept current through the group's
 * events and retaining every indexed entity. getKey receives the component the group reported (the
 * new one when an entity joins or gets a replacement, the previous one when it leaves or loses it
 * to a replacement) and null for the entities already in the group when the index is activated,
 * so it must then read the key from the entity.
 */
using System;
using System.Collections.Generic;

namespace Entitas
{
    public class EntityIndex<T> : IEntityIndex
    {
        private readonly Group _group;
        private readonly Func<Entity, IComponent, T> _getKey;
        private readonly Dictionary<T, HashSet<Entity>> _index = new Dictionary<T, HashSet<Entity>>();

        public EntityIndex(Group group, Func<Entity, IComponent, T> getKey)
        {
            _group = group;
            _getKey = getKey;
            Activate();
        }

        // An empty set for a key nothing has; the set is live, so copy it to change the group while
        // iterating.
        public HashSet<Entity> GetEntities(T key)
        {
            HashSet<Entity> entities;
            if (!_index.TryGetValue(key, out entities))
            {
                entities = new HashSet<Entity>(EntityEqualityComparer.comparer);
                _index.Add(key, entities);
            }
            return entities;
        }

        public void Activate()
        {
            Deactivate();
            _group.OnEntityAdded += AddEntity;
            _group.OnEntityRemoved += RemoveEntity;
            foreach (var entity in _group.GetEntities())
            {
                AddEntity(_group, entity, -1, null);
            }
        }

        public void Deactivate()
        {
            _group.OnEntityAdded -= AddEntity;
            _group.OnEntityRemoved -= RemoveEntity;
            foreach (var entities in _index.Values)
            {
                foreach (var entity in entities)
                {
                    entity.Release(this);
                }
            }
            _index.Clear();
        }

        private void AddEntity(Group group, Entity entity, int index, IComponent component)
        {
            if (GetEntities(_getKey(entity, component)).Add(entity))
            {
                entity.Retain(this);
            }
        }

        private void RemoveEntity(Group group, Entity entity, int index, IComponent component)
        {
            if (GetEntities(_getKey(entity, component)).Remove(entity))
            {
                entity.Release(this);
            }
        }
    }
}
