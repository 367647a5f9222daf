/*
 * Single flag whose addition makes EmphasizePositionsSystem recompute the emphasized cells.
 */
using Entitas;
using Entitas.CodeGenerator;

[Core]
[CustomPrefix ("should")]
[SingleEntity]
public class EmphasizePossibleMovesComponent : IComponent
{
}
