/*
 * Empty flag component in the Core context; Entitas generates its accessors.
 */
using Entitas;

[Core]
public class BombComponent : IComponent
{
}
