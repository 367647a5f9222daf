/*
 * Single meta component storing a source world id and resource types.
 */
using Entitas;
using Entitas.CodeGenerator;

[Meta, SingleEntity]
public class ShowMeLevelAfterSwitchingWorldsComponent : IComponent
{
	public string sourceWorldId;
	public ResourceType[] resources;
}
