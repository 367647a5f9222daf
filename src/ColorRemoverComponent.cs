/*
 * Empty Core flag component; Entitas generates its accessors and matcher.
 */
using Entitas;

[Core]
public class ColorRemoverComponent : IComponent
{
}
