/*
 * Ids of the owner entities that disabled this entity's collectable, possibly repeated.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGenerator;

[Core]
public class CollectableDisabledComponent : IComponent
{
    public List<int> ids;
}
