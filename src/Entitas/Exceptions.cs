/*
 * The framework's specific failures, each an EntitasException with a message and a hint.
 */
namespace Entitas
{
    /// <summary>
    /// Thrown by Entity.AddComponent when the slot at that index is already filled.
    /// </summary>
    public class EntityAlreadyHasComponentException : EntitasException
    {
        public EntityAlreadyHasComponentException(string message, string hint) : base(message, hint)
        {
        }
    }

    /// <summary>
    /// Thrown by Entity.RemoveComponent and Entity.GetComponent when the slot at that index is
    /// empty.
    /// </summary>
    public class EntityDoesNotHaveComponentException : EntitasException
    {
        public EntityDoesNotHaveComponentException(string message, string hint) : base(message, hint)
        {
        }
    }

    /// <summary>
    /// Thrown by any add, remove or replace on an entity whose _isEnabled is false, whether it was
    /// destroyed or has not been enabled yet.
    /// </summary>
    public class EntityIsNotEnabledException : EntitasException
    {
        public EntityIsNotEnabledException(string message, string hint) : base(message, hint)
        {
        }
    }

    /// <summary>
    /// Thrown by Group.GetSingleEntity when the group holds more than one entity; an empty group
    /// returns null instead.
    /// </summary>
    public class GroupSingleEntityException : EntitasException
    {
        public GroupSingleEntityException(string message, string hint) : base(message, hint)
        {
        }
    }

    public class PoolDoesNotContainEntityException : EntitasException
    {
        public PoolDoesNotContainEntityException(string message, string hint) : base(message, hint)
        {
        }
    }

    public class PoolStillHasRetainedEntitiesException : EntitasException
    {
        public PoolStillHasRetainedEntitiesException(string message, string hint) : base(message, hint)
        {
        }
    }
}
