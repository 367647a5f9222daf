/*
 * Names the damager type whose damage on a destroyed piece blocks piece-type damage here.
 */
using Entitas;

[Core]
public class PreventProxyDamageComponent : IComponent
{
    public DamagerType by;
}
