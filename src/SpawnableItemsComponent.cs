using Entitas;
using Entitas.CodeGenerator;
using FabulousMatch.EntitasCode;

/// <summary>
/// Represents a lot of ResourceTypes to be spawned
/// </summary>
[Core, SingleEntity]
public class SpawnableItemsComponent : IComponent
{
    public System.Collections.Generic.Queue<ResourceType> queue;
}
