/*
 * Tag for item lovers; destroying one clears its host's state.
 */
using Entitas;

[Core]
public class ItemLoverComponent : IComponent
{
}
