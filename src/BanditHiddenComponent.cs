/*
 * Marker with no data, set on a bandit while it hides on a host.
 */
using Entitas;

[Core]
public class BanditHiddenComponent : IComponent
{
}
