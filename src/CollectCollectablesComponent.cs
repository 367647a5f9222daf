/*
 * Per collectable type, how many must be collected and how many have been.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGenerator;

[Core, SingleEntity]
public class CollectCollectablesComponent : IComponent
{
    public Dictionary<CollectableType, int> collect;
    public Dictionary<CollectableType, int> collected;
}
