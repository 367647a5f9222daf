/*
 * Meta-pool component that describes a bonus by its type and numeric value.
 */
using Entitas;
using Entitas.CodeGenerator;

[Meta]
public class BonusComponent : IComponent
{
    public BonusType type;
    public float value;
}
