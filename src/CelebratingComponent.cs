/*
 * Pool-wide flag; when it is added, ShowCelebrationPanelSystem shows a celebration message.
 */
using Entitas;
using Entitas.CodeGenerator;

[Core, SingleEntity]
public class CelebratingComponent : IComponent
{
}
