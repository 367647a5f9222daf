/*
 * Tag set on the from piece of a valid player swap.
 */
using Entitas;

[Core]
public class SelectedComponent : IComponent {
}
