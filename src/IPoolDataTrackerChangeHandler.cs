/*
 * Adds or removes a group-changed handler for the entities in a pool that match a matcher.
 */
using Entitas;

public interface IPoolDataTrackerChangeHandler
{
    void RegisterForEntityAdded(Pool pool, IMatcher matcher, Group.GroupChanged changeHandler);
    void Unregister(Pool pool, IMatcher matcher, Group.GroupChanged changeHandler);
}
