using Entitas;
using Entitas.CodeGenerator;
using FabulousMatch.EntitasCode;

/// used for custom prefabs
[Core]
public class ItemSpriteComponent : IComponent
{
    public string name;
}
