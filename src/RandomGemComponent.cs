/*
 * Field-less Core component; an entity either carries this flag or not.
 */
using Entitas;

[Core]
public class RandomGemComponent : IComponent {
}
