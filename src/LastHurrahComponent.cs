using Entitas;
using Entitas.CodeGenerator;
using FabulousMatch.EntitasCode;

/// Holds the moves left when the last hurrah is triggered
/// Core component
[Core, SingleEntity]
public class LastHurrahComponent : IComponent
{
    public int movesLeft;
}
