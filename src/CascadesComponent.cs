/*
 * Pool-wide cascade counter, zeroed and then incremented by CascadeSystem.
 */
using Entitas;
using Entitas.CodeGenerator;

[SingleEntity]
[Core]
public class CascadesComponent : IComponent
{
    public int accumulated;
}
