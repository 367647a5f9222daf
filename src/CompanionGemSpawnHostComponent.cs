/*
 * Tag component with no fields; its presence alone carries meaning.
 */
using Entitas;
using Entitas.CodeGenerator;

[Core]
public class CompanionGemSpawnHostComponent : IComponent
{

}
