using Entitas;
using Entitas.CodeGenerator;
using FabulousMatch.EntitasCode;

/// Entities: HintMatchCounterData
/// Core Component
[Core, SingleEntity, CustomPrefix("has")]
public class MatchHintCountdownComponent : IComponent
{
}
