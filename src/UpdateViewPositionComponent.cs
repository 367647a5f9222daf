using Entitas;
using Entitas.CodeGenerator;

/// Visual representation for the position lerp of the views during moves
[Core]
public class UpdateViewPositionComponent : IComponent
{
    public float delay;
    public float duration;
    public IntVector2 position;
}
