/*
 * Core component recording which combination a megagem is.
 */
using Entitas;
using Entitas.CodeGenerator;

[Core]
public sealed class MegaGemComponent : IComponent
{
    public MegaGemType type;
}
