/*
 * Single array of grid cells to emphasize, written by EmphasizePositionsSystem and removed by
 * EmphasizeClearSystem.
 */
using Entitas;
using Entitas.CodeGenerator;

[SingleEntity]
[CustomPrefix ("should")]
[Core]
public class EmphasizePositionsComponent : IComponent
{
    public IntVector2[] positions;
}
