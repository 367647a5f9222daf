/*
 * Data-free tag for an item lover's host-to-host jump.
 */
using Entitas;

[Core]
public class ItemLoverJumpFromHostToHostComponent : IComponent
{
}
