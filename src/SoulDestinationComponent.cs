/*
 * Core component holding the board position a companion gem soul travels to.
 */
using Entitas;

[Core]
public class SoulDestinationComponent : IComponent {
    public IntVector2 destination;
}
