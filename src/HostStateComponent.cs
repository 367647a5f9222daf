/*
 * Holds a host's state; destroying an item lover removes it.
 */
using Entitas;

[Core]
public class HostStateComponent : IComponent
{
    public HostState value;
}
