/*
 * Stores a piece's hint direction; unit steps map to Right, Left, Up or Down.
 */
using Entitas;
using Entitas.CodeGenerator;

[Core]
public class HintingMatchComponent : IComponent
{
    public IntVector2 direction;
}
