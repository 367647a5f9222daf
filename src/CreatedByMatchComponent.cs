/*
 * Empty Core flag component with generated accessors and matcher.
 */
using Entitas;

[Core]
public class CreatedByMatchComponent : IComponent
{
}
