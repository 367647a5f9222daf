/*
 * A field-less flag component kept on a single world entity.
 */
using Entitas;
using Entitas.CodeGenerator;

[World]
[SingleEntity]
public class ShowWorldUnlockReminderComponent : IComponent
{
}
