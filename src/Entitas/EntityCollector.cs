/*
 * Collects the entities that groups report, each group for its own event kind, until the owner
 * clears the collection. Each entity is held once and retained by the collector while collected.
 * A new collector is active; Deactivate stops it and lets go of what it holds.
 * Group.CreateCollector makes one for a single group.
 */
using System.Collections.Generic;

namespace Entitas
{
    public class EntityCollector
    {
        private readonly HashSet<Entity> _collectedEntities = new HashSet<Entity>(EntityEqualityComparer.comparer);
        private readonly Group[] _groups;
        private readonly GroupEventType[] _eventTypes;

        public EntityCollector(Group[] groups, GroupEventType[] eventTypes)
        {
            if (groups.Length != eventTypes.Length)
            {
                throw new EntitasException("Cannot create an entity collector for " + groups.Length + " groups and "
                    + eventTypes.Length + " event types!", "Give one event type per group.");
            }
            _groups = groups;
            _eventTypes = eventTypes;
            Activate();
        }

        public HashSet<Entity> collectedEntities { get { return _collectedEntities; } }

        // Safe to call on an active collector: it never listens twice for the same group and event.
        public void Activate()
        {
            StopListening();
            for (int i = 0; i < _groups.Length; i++)
            {
                if (_eventTypes[i] != GroupEventType.OnEntityRemoved)
                {
                    _groups[i].OnEntityAdded += Collect;
                }
                if (_eventTypes[i] != GroupEventType.OnEntityAdded)
                {
                    _groups[i].OnEntityRemoved += Collect;
                }
            }
        }

        public void Deactivate()
        {
            StopListening();
            ClearCollectedEntities();
        }

        public void ClearCollectedEntities()
        {
            foreach (var entity in _collectedEntities)
            {
                entity.Release(this);
            }
            _collectedEntities.Clear();
        }

        private void StopListening()
        {
            foreach (var group in _groups)
            {
                group.OnEntityAdded -= Collect;
                group.OnEntityRemoved -= Collect;
            }
        }

        private void Collect(Group group, Entity entity, int index, IComponent component)
        {
            if (_collectedEntities.Add(entity))
            {
                entity.Retain(this);
            }
        }
    }

    public static class GroupExtension
    {
        public static EntityCollector CreateCollector(this Group group, GroupEventType eventType)
        {
            return new EntityCollector(new[] { group }, new[] { eventType });
        }
    }
}
