/*
 * Single-entity flag that DetectResolveGameBoardSystem sets or clears on every Execute.
 */
using Entitas;
using Entitas.CodeGenerator;

[Core, SingleEntity]
public class ResolveGameBoardComponent : IComponent
{
}
