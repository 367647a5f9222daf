/*
 * The ids of the level nodes that get a pointer when visible and unlocked.
 */
using Entitas;
using Entitas.CodeGenerator;

[World, SingleEntity]
public class LevelNodePointsComponent : IComponent
{
	public string[] ids;
}
