/*
 * Keeps TrickleableDisabled as a list of owner ids, so several owners can block trickling at once.
 * The component is removed only when the last owner releases it.
 */
using System.Collections.Generic;
using Entitas;

public static class TrickleableDisabledComponentExtension {
    public static void DisableTrickling(this Entity entity, Entity owner)
    {
        // An existing list is changed in place and then passed to Replace so the change is still
        // reported. Adding the same owner twice stores the id twice, and it must then be released
        // twice.
        List<int> ids = entity.hasTrickleableDisabled ? entity.trickleableDisabled.ids : new List<int>();
        ids.Add(owner.id.value);

        entity.ReplaceTrickleableDisabled(ids);
    }
    
    public static void RemoveDisableTrickling(this Entity entity, Entity owner)
    {
        if (entity.hasTrickleableDisabled) {
            List<int> ids = entity.trickleableDisabled.ids;
            
            // List.Remove drops just one occurrence and returns false when the id is absent, in
            // which case the component is left untouched.
            if (ids.Remove(owner.id.value)) {
                if (ids.Count == 0) {
                    entity.RemoveTrickleableDisabled();
                }
                else {
                    entity.ReplaceTrickleableDisabled(ids);
                }
            }
        }
    }
}
