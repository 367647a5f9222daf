using Entitas;
using Entitas.CodeGenerator;

/// <summary>
/// Initializes a (hidden) mission entity, which the player can advance by walking to the level exit for the first time.
/// It will not be deleted when reaching the finish, because it is created ad-hoc and not by the mission system.
/// </summary>
[World]
public class TutorialCreateFinishExitNodeMissionComponent : IComponent
{
}
