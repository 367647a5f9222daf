/*
 * Single-entity component holding an integer delta for the displayed moves count.
 */
using Entitas;

[Core, Entitas.CodeGenerator.SingleEntity]
public class MovesCountDisplayModifierComponent : IComponent
{
    public int delta;
}
