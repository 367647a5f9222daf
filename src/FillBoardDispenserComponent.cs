/*
 * Holds the single dispenser used to create pieces when filling the board.
 */
using Entitas;
using Entitas.CodeGenerator;

[SingleEntity]
[Core]
public class FillBoardDispenserComponent : IComponent
{
    public FillBoardGemDispenser dispenser;
}
