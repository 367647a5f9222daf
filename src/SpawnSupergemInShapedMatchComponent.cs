/*
 * Field-less Core flag component whose generated accessors use the allows prefix.
 */
using Entitas;
using Entitas.CodeGenerator;

[Core, CustomPrefix("allows")]
public class SpawnSupergemInShapedMatchComponent : IComponent
{
}
