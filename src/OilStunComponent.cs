/*
 * Pool-wide flag, set when oil is damaged, that pauses oil growth.
 */
using Entitas;

[Core, Entitas.CodeGenerator.SingleEntity]
public class OilStunComponent : IComponent {}
