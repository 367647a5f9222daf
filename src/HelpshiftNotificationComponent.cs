/*
 * Single meta-pool component that holds a notification count.
 */
using Entitas;
using Entitas.CodeGenerator;

[Meta, SingleEntity]
public class HelpshiftNotificationComponent : IComponent
{
    public int count;
}
