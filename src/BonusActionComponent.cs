/*
 * Meta-pool component that tags an entity with a bonus action type.
 */
using Entitas;
using Entitas.CodeGenerator;

[Meta]
public class BonusActionComponent : IComponent
{
    public BonusActionType type;
}
