/*
 * Runs a reactive system from Execute: the entities its triggers collected since the last run,
 * each once, kept only if they still have the ensured components and none of the excluded ones,
 * and retained while the system works on them. The collection is cleared before the system runs;
 * a system marked IClearReactiveSystem also loses what was collected while it ran.
 */
using System.Collections.Generic;

namespace Entitas
{
    /// <summary>
    /// Each constructor turns the triggers into a collector over the pool's group for each trigger
    /// matcher, and the private constructor reads the optional ensure and exclude matchers and the
    /// clear flag once, by interface checks on the subsystem. Execute moves the collected entities
    /// that pass both matchers into a buffer it reuses, retaining each one, empties the collector,
    /// hands the buffer to the subsystem, then releases the entities and empties the buffer.
    /// </summary>
    public class ReactiveSystem : IExecuteSystem
    {
        private readonly IReactiveExecuteSystem _subsystem;
        private readonly EntityCollector _collector;
        private readonly IMatcher _ensureComponents;
        private readonly IMatcher _excludeComponents;
        private readonly bool _clearAfterExecute;
        private readonly List<Entity> _buffer = new List<Entity>();

        /// <summary>
        /// A single trigger is wrapped in a one-element array so both public constructors share one
        /// collector builder.
        /// </summary>
        public ReactiveSystem(Pool pool, IReactiveSystem subsystem)
            : this(subsystem, CreateCollector(pool, new[] { subsystem.trigger }))
        {
        }

        public ReactiveSystem(Pool pool, IMultiReactiveSystem subsystem)
            : this(subsystem, CreateCollector(pool, subsystem.triggers))
        {
        }

        private ReactiveSystem(IReactiveExecuteSystem subsystem, EntityCollector collector)
        {
            _subsystem = subsystem;
            _collector = collector;
            var ensure = subsystem as IEnsureComponents;
            _ensureComponents = ensure != null ? ensure.ensureComponents : null;
            var exclude = subsystem as IExcludeComponents;
            _excludeComponents = exclude != null ? exclude.excludeComponents : null;
            _clearAfterExecute = subsystem is IClearReactiveSystem;
        }

        public IReactiveExecuteSystem subsystem { get { return _subsystem; } }

        public void Deactivate()
        {
            _collector.Deactivate();
        }

        public void Clear()
        {
            _collector.ClearCollectedEntities();
        }

        public void Execute()
        {
            // Nothing collected means the subsystem is not called at all.
            if (_collector.collectedEntities.Count == 0)
            {
                return;
            }
            foreach (var entity in _collector.collectedEntities)
            {
                if ((_ensureComponents == null || _ensureComponents.Matches(entity))
                    && (_excludeComponents == null || !_excludeComponents.Matches(entity)))
                {
                    // Retained with this system as owner, so an entity destroyed during the
                    // subsystem's Execute is not handed out again by the pool until it is released
                    // below.
                    entity.Retain(this);
                    _buffer.Add(entity);
                }
            }
            // Emptied before the subsystem runs, so entities collected during the run stay for the
            // next Execute unless the clear flag drops them below.
            _collector.ClearCollectedEntities();
            // The subsystem is never called with an empty list, even when entities were collected
            // but all were filtered out.
            if (_buffer.Count == 0)
            {
                return;
            }
            _subsystem.Execute(_buffer);
            foreach (var entity in _buffer)
            {
                entity.Release(this);
            }
            _buffer.Clear();
            if (_clearAfterExecute)
            {
                _collector.ClearCollectedEntities();
            }
        }

        private static EntityCollector CreateCollector(Pool pool, TriggerOnEvent[] triggers)
        {
            var groups = new Group[triggers.Length];
            var eventTypes = new GroupEventType[triggers.Length];
            for (int i = 0; i < triggers.Length; i++)
            {
                // GetGroup returns the cached group for an equal matcher, so two triggers with
                // equal matchers listen to the same group.
                groups[i] = pool.GetGroup(triggers[i].trigger);
                eventTypes[i] = triggers[i].eventType;
            }
            return new EntityCollector(groups, eventTypes);
        }
    }
}
