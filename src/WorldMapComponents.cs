/*
 * Entitas world-pool components that tie entities to their map button or boss controller.
 */
using Entitas;

[World]
public class WorldNodeButtonLinkComponent : IComponent
{
	public WorldNodeButton instance;
}

[World]
public class WorldMapBossComponent : IComponent
{
	public WorldMapBossController controller;
}
