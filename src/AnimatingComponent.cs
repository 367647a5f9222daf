/*
 * Single-entity flag that PlayAnimationsSystem sets while playing rounds and clears when the queue
 * empties.
 */
using Entitas;

[Core, Entitas.CodeGenerator.SingleEntity]
public class AnimatingComponent : IComponent
{
}
