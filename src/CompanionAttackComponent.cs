/*
 * One companion's attack: its type, a primary target and secondary targets.
 */
using Entitas;

[Core]
public class CompanionAttackComponent : IComponent
{
    public CompanionType companionType;
    public Entity primaryTarget;
    public Entity[] secondaryTargets;
}
