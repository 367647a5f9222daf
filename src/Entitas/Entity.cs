/*
 * The runtime half of the entity: one component slot per index of its pool, events that tell the
 * pool about every add, remove and replace, and reference counting by owner so a destroyed entity
 * is reused only after everyone holding it has let go. Components that leave an entity go onto the
 * pool's stack for their index, and CreateComponent takes from that stack before allocating.
 * EntityEqualityComparer hashes entities by creation index for the framework's hash sets.
 */
using System.Collections.Generic;
using System.Text;

namespace Entitas
{
    public partial class Entity
    {
        /// <summary>
        /// For an add the component is the one just stored; for a removal it is the component that
        /// left, because Replace clears the slot before raising OnComponentRemoved.
        /// </summary>
        public delegate void EntityChanged(Entity entity, int index, IComponent component);
        /// <summary>
        /// When a component is replaced by the same instance, both arguments are that one object
        /// and the slot and its stack stay untouched.
        /// </summary>
        public delegate void ComponentReplaced(Entity entity, int index, IComponent previousComponent, IComponent newComponent);
        public delegate void EntityReleased(Entity entity);

        public event EntityChanged OnComponentAdded;
        public event EntityChanged OnComponentRemoved;
        public event ComponentReplaced OnComponentReplaced;
        /// <summary>
        /// Raised from Release only when the owner set becomes empty, not on every release.
        /// </summary>
        public event EntityReleased OnEntityReleased;

        /// <summary>
        /// One slot per component index; a null slot is what every Has, Get and Replace check
        /// treats as absent. Its size is fixed at construction, so an index past totalComponents
        /// throws IndexOutOfRangeException.
        /// </summary>
        private readonly IComponent[] _components;
        /// <summary>
        /// Received from outside rather than created here, so entities given the same array share
        /// their reuse stacks; entries stay null until GetComponentPool first needs them.
        /// </summary>
        private readonly Stack<IComponent>[] _componentPools;
        private readonly PoolMetaData _poolMetaData;
        /// <summary>
        /// A set, so each owner counts once however it is passed; Retain and Release throw rather
        /// than counting twice or going below zero.
        /// </summary>
        private readonly HashSet<object> _owners = new HashSet<object>();

        internal int _creationIndex;
        /// <summary>
        /// Starts false in a new entity, so every add, remove and replace throws until it is set to
        /// true from outside this class.
        /// </summary>
        internal bool _isEnabled;

        public Entity(int totalComponents, Stack<IComponent>[] componentPools, PoolMetaData poolMetaData)
        {
            _components = new IComponent[totalComponents];
            _componentPools = componentPools;
            _poolMetaData = poolMetaData;
        }

        public int creationIndex { get { return _creationIndex; } }

        /// <summary>
        /// Stores the component before raising OnComponentAdded, so listeners already see it
        /// through HasComponent; returns the entity so calls can be chained.
        /// </summary>
        public Entity AddComponent(int index, IComponent component)
        {
            EnsureEnabled("add", index);
            if (HasComponent(index))
            {
                throw new EntityAlreadyHasComponentException("Cannot add " + ComponentName(index) + " to " + this + "!",
                    "Check hasX first, or use ReplaceX.");
            }
            _components[index] = component;
            if (OnComponentAdded != null)
            {
                OnComponentAdded(this, index, component);
            }
            return this;
        }

        /// <summary>
        /// Goes through Replace with null, so the removed component raises OnComponentRemoved and
        /// is pushed onto its index's stack for CreateComponent to reuse.
        /// </summary>
        public Entity RemoveComponent(int index)
        {
            EnsureEnabled("remove", index);
            if (!HasComponent(index))
            {
                throw new EntityDoesNotHaveComponentException("Cannot remove " + ComponentName(index) + " from " + this + "!",
                    "Check hasX first.");
            }
            Replace(index, null);
            return this;
        }

        // Adds the component when the slot is empty, so a replace never fails for a missing one.
        public void ReplaceComponent(int index, IComponent component)
        {
            // A null component on a filled slot acts as a removal; a null component on an empty
            // slot does nothing.
            EnsureEnabled("replace", index);
            if (HasComponent(index))
            {
                Replace(index, component);
            }
            else if (component != null)
            {
                AddComponent(index, component);
            }
        }

        /// <summary>
        /// Throws rather than returning null, so callers check HasComponent first.
        /// </summary>
        public IComponent GetComponent(int index)
        {
            if (!HasComponent(index))
            {
                throw new EntityDoesNotHaveComponentException("Cannot get " + ComponentName(index) + " from " + this + "!",
                    "Check hasX first.");
            }
            return _components[index];
        }

        /// <summary>
        /// Builds a new array on every call, in index order, with empty slots skipped.
        /// </summary>
        public IComponent[] GetComponents()
        {
            var components = new List<IComponent>();
            foreach (var component in _components)
            {
                if (component != null)
                {
                    components.Add(component);
                }
            }
            return components.ToArray();
        }

        public bool HasComponent(int index)
        {
            return _components[index] != null;
        }

        /// <summary>
        /// True for an empty indices array, since no index is missing; HasAnyComponent returns
        /// false for the same input.
        /// </summary>
        public bool HasComponents(int[] indices)
        {
            foreach (var index in indices)
            {
                if (_components[index] == null)
                {
                    return false;
                }
            }
            return true;
        }

        public bool HasAnyComponent(int[] indices)
        {
            foreach (var index in indices)
            {
                if (_components[index] != null)
                {
                    return true;
                }
            }
            return false;
        }

        // Reuses a component that left an entity at this index, or makes a new one.
        public T CreateComponent<T>(int index) where T : new()
        {
            var stack = GetComponentPool(index);
            // A popped instance keeps the field values it had on its last entity, so callers must
            // set every field before adding it.
            return stack.Count > 0 ? (T)stack.Pop() : new T();
        }

        public void Retain(object owner)
        {
            if (!_owners.Add(owner))
            {
                throw new EntitasException("Entity " + this + " is already retained by " + owner + "!",
                    "An owner may retain an entity only once.");
            }
        }

        /// <summary>
        /// For example, an entity held by a group and a collector stays retained when the collector
        /// releases it; only the group's later release empties the set and raises OnEntityReleased.
        /// </summary>
        public void Release(object owner)
        {
            if (!_owners.Remove(owner))
            {
                throw new EntitasException("Entity " + this + " is not retained by " + owner + "!",
                    "An owner may only release an entity it retains.");
            }
            if (_owners.Count == 0 && OnEntityReleased != null)
            {
                OnEntityReleased(this);
            }
        }

        // Called by the pool: removes every component, so groups let go of the entity, and refuses
        // further changes until the pool hands the entity out again.
        internal void Destroy()
        {
            // Each component leaves through Replace, which does not check _isEnabled, so every
            // removal raises OnComponentRemoved and returns the component to its stack before the
            // entity is disabled.
            for (int i = 0; i < _components.Length; i++)
            {
                if (_components[i] != null)
                {
                    Replace(i, null);
                }
            }
            _isEnabled = false;
        }

        public override string ToString()
        {
            // For example, an entity with creation index 5 that holds Position and View prints as
            // Entity_5(Position, View).
            var builder = new StringBuilder("Entity_").Append(_creationIndex).Append("(");
            var separator = "";
            for (int i = 0; i < _components.Length; i++)
            {
                if (_components[i] != null)
                {
                    builder.Append(separator).Append(ComponentName(i));
                    separator = ", ";
                }
            }
            return builder.Append(")").ToString();
        }

        private void Replace(int index, IComponent replacement)
        {
            var previous = _components[index];
            // Replacing with the same instance only re-announces the component, which lets a
            // changed component be reported without swapping objects; returning early also keeps a
            // component that is still in use off the reuse stack.
            if (replacement == previous)
            {
                if (OnComponentReplaced != null)
                {
                    OnComponentReplaced(this, index, previous, replacement);
                }
                return;
            }

            _components[index] = replacement;
            // A non-null replacement raises only OnComponentReplaced and a null one only
            // OnComponentRemoved, so listeners get one event per change.
            if (replacement != null)
            {
                if (OnComponentReplaced != null)
                {
                    OnComponentReplaced(this, index, previous, replacement);
                }
            }
            else if (OnComponentRemoved != null)
            {
                OnComponentRemoved(this, index, previous);
            }

            // A shared flag instance is pushed only once in a row, so its stack does not grow.
            var stack = GetComponentPool(index);
            if (stack.Count == 0 || stack.Peek() != previous)
            {
                stack.Push(previous);
            }
        }

        private Stack<IComponent> GetComponentPool(int index)
        {
            // The new stack is stored back into the shared array, so every entity sharing that
            // array uses the same stack for this index.
            return _componentPools[index] ?? (_componentPools[index] = new Stack<IComponent>());
        }

        private void EnsureEnabled(string action, int index)
        {
            if (!_isEnabled)
            {
                throw new EntityIsNotEnabledException("Cannot " + action + " " + ComponentName(index) + " on " + this + "!",
                    "The entity was destroyed.");
            }
        }

        /// <summary>
        /// Uses the pool's metadata name when one exists for the index, otherwise the component's
        /// type name, and otherwise the bare number; with no metadata, an empty slot 3 yields "3".
        /// </summary>
        private string ComponentName(int index)
        {
            var names = _poolMetaData != null ? _poolMetaData.componentNames : null;
            if (names != null && index < names.Length)
            {
                return names[index];
            }
            return _components[index] != null ? _components[index].GetType().Name : index.ToString();
        }
    }

    /// <summary>
    /// Equality stays by reference; only the hash comes from the creation index, so the hash costs
    /// no computation.
    /// </summary>
    public class EntityEqualityComparer : IEqualityComparer<Entity>
    {
        public static readonly EntityEqualityComparer comparer = new EntityEqualityComparer();

        public bool Equals(Entity x, Entity y)
        {
            return x == y;
        }

        public int GetHashCode(Entity entity)
        {
            return entity._creationIndex;
        }
    }
}
