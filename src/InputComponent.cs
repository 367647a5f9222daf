/*
 * Single entity holding a swap gesture's from and to cells.
 */
using Entitas;
using Entitas.CodeGenerator;

[Core, SingleEntity]
public class InputComponent : IComponent
{
    public IntVector2 from;
    public IntVector2 to;
}
