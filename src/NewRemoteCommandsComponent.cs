/// <summary>
/// Marker component with no data; RemoteCommandService sets hasNewRemoteCommands when unapplied
/// commands arrive.
/// </summary>
[Entitas.CodeGenerator.SingleEntity]
[Entitas.CodeGenerator.CustomPrefix("has")]
[Meta]
public class NewRemoteCommandsComponent : Entitas.IComponent
{
}
