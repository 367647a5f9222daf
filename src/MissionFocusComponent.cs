/*
 * The mission the world map should focus on next.
 */
using Entitas;
using Entitas.CodeGenerator;

[Meta, SingleEntity]
public class MissionFocusComponent : IComponent
{
	public string missionId;
}
