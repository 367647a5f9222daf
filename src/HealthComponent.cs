/*
 * Holds an entity's current health and, separately, its starting health.
 */
using Entitas;

[Core]
public class HealthComponent : IComponent
{
    public int value;
}


[Core]
public class InitialHealthComponent : IComponent
{
    public int value;
}
