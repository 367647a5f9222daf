/*
 * Flag component generated with the "does" accessor prefix; ColorBombCombinationHandler skips
 * entities that have it.
 */
using Entitas;

[Core, Entitas.CodeGenerator.CustomPrefix("does")]
public class BlockSpawnSupergemsComponent : IComponent { }
