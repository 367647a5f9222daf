/*
 * Data-less marker; prefill spawning sets it on each gem it creates.
 */
using Entitas;

[Core]
public class InitialSpawnComponent : IComponent
{
}
