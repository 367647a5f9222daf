/*
 * Meta-pool component that maps resource types to integer amounts.
 */
using System.Collections.Generic;
using Entitas;

[Meta]
public class ResourcesModifierComponent : IComponent
{
    public Dictionary<ResourceType,int> modification;
}
