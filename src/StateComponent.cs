/*
 * Single-entity component holding the current State value.
 */
using Entitas;
using Entitas.CodeGenerator;

[Core, SingleEntity]
public class StateComponent : IComponent
{
    public State value;
}
