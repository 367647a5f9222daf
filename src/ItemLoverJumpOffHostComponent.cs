/*
 * Data-free tag for an item lover jumping off its host.
 */
using Entitas;

[Core]
public class ItemLoverJumpOffHostComponent : IComponent
{
}
