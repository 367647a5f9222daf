/*
 * The world config's level node that a world map entity stands for.
 */
using Entitas;

[World]
public class LevelNodeComponent : IComponent
{
	public LevelNode instance;
}
