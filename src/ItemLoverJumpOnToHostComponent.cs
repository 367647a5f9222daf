using Entitas;

/// <summary>
/// Should only exist as component if item lover will jump from top to a new host.
/// </summary>
[Core]
public class ItemLoverJumpOnToHostComponent : IComponent
{
}
