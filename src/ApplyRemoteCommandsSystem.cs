/*
 * Applies the remote configuration commands once, when systems initialize.
 */
using Entitas;

public class ApplyRemoteCommandsSystem : IInitializeSystem
{
	public void Initialize()
	{
		RemoteCommandService.ApplyRemoteCommands();
	}
}
