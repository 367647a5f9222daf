/*
 * Single-entity Core component holding a mandatory move and a flag saying whether to annotate it.
 */
using Entitas;
using Entitas.CodeGenerator;

[Core, SingleEntity]
public class MandatoryMoveComponent : IComponent
{
    public bool annotate;
    public MandatoryMove move;
}
