/*
 * The world node the player selected, whose popup the world map opens.
 */
using Entitas;
using Entitas.CodeGenerator;

[World, SingleEntity]
public class SelectedWorldNodeComponent : IComponent
{
	public string nodeId;
}
