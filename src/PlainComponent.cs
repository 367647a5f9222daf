/*
 * Field-less Entitas component in Core, so its presence alone acts as a flag.
 */
using Entitas;

[Core]
public class PlainComponent : IComponent {
}
