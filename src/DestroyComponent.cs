/*
 * Data-less marker for the Core pool, whose generated accessors use the flag prefix instead of is.
 */
using Entitas;
using Entitas.CodeGenerator;

[Core, CustomPrefix("flag")]
public class DestroyComponent : IComponent
{
}
