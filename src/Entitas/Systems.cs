/*
 * A group of systems run as one, in the order they were added, phase by phase: Initialize,
 * Execute, Cleanup and TearDown. A ReactiveSystem counts as its wrapped system for the other
 * phases. Deactivating or clearing reactive systems reaches those inside nested Systems too.
 * Feature (global namespace, as the game names it) is a named Systems.
 */
using System;
using System.Collections.Generic;

namespace Entitas
{
    public class Systems : IInitializeSystem, IExecuteSystem, ICleanupSystem, ITearDownSystem
    {
        protected readonly List<IInitializeSystem> _initializeSystems = new List<IInitializeSystem>();
        protected readonly List<IExecuteSystem> _executeSystems = new List<IExecuteSystem>();
        protected readonly List<ICleanupSystem> _cleanupSystems = new List<ICleanupSystem>();
        protected readonly List<ITearDownSystem> _tearDownSystems = new List<ITearDownSystem>();

        public virtual Systems Add(ISystem system)
        {
            var reactiveSystem = system as ReactiveSystem;
            var inner = reactiveSystem != null ? (ISystem)reactiveSystem.subsystem : system;
            var initializeSystem = inner as IInitializeSystem;
            if (initializeSystem != null)
            {
                _initializeSystems.Add(initializeSystem);
            }
            var executeSystem = system as IExecuteSystem;
            if (executeSystem != null)
            {
                _executeSystems.Add(executeSystem);
            }
            var cleanupSystem = inner as ICleanupSystem;
            if (cleanupSystem != null)
            {
                _cleanupSystems.Add(cleanupSystem);
            }
            var tearDownSystem = inner as ITearDownSystem;
            if (tearDownSystem != null)
            {
                _tearDownSystems.Add(tearDownSystem);
            }
            return this;
        }

        public virtual void Initialize()
        {
            foreach (var system in _initializeSystems)
            {
                system.Initialize();
            }
        }

        public virtual void Execute()
        {
            foreach (var system in _executeSystems)
            {
                system.Execute();
            }
        }

        public virtual void Cleanup()
        {
            foreach (var system in _cleanupSystems)
            {
                system.Cleanup();
            }
        }

        public virtual void TearDown()
        {
            foreach (var system in _tearDownSystems)
            {
                system.TearDown();
            }
        }

        public void DeactivateReactiveSystems()
        {
            ForEachReactiveSystem(reactiveSystem => reactiveSystem.Deactivate());
        }

        public void ClearReactiveSystems()
        {
            ForEachReactiveSystem(reactiveSystem => reactiveSystem.Clear());
        }

        private void ForEachReactiveSystem(Action<ReactiveSystem> action)
        {
            foreach (var system in _executeSystems)
            {
                var reactiveSystem = system as ReactiveSystem;
                if (reactiveSystem != null)
                {
                    action(reactiveSystem);
                }
                var systems = system as Systems;
                if (systems != null)
                {
                    systems.ForEachReactiveSystem(action);
                }
            }
        }
    }
}

public class Feature : Entitas.Systems
{
    // The name labels the feature for a debugger; nothing here reads it.
    public Feature(string name)
    {
    }
}
