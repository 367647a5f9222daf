/*
 * Appends the owner's id to the entity's disabled list, creating the list when it is absent; the
 * same owner added twice appears twice.
 */
using Entitas;
using UnityEngine;
using System.Collections.Generic;

public static class CollectableDisabledComponentExtension
{
    public static void DisableCollectable(this Entity entity, Entity owner)
    {
        var ids = !entity.hasCollectableDisabled ? new List<int>() : entity.collectableDisabled.ids;
        ids.Add(owner.id.value);
        entity.ReplaceCollectableDisabled(ids);
    }
}
