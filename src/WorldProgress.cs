using System.Collections.Generic;

public class WorldProgress
{
	/// <summary>
	/// The local collected resources
	/// </summary>
	public Dictionary<ResourceType, int> resources;

	/// <summary>
	/// The local collected companions
	/// </summary>
	public CompanionType[] companions;

	/// <summary>
	/// The local collected habitats
	/// </summary>
	public Dictionary<string, int> habitats;

	/// <summary>
	/// Stores all the locked zone ids in this world.
	/// </summary>
	public List<string> lockedZones;

	/// <summary>
	/// Stores all the unlocked zone ids in this world.
	/// </summary>
	public List<string> unlockedZones;

	/// <summary>
	/// The amount of locked level nodes in this world.
	/// </summary>
	public int lockedLevelNodes;

	/// <summary>
	/// The amount of unlocked level nodes in this world.
	/// </summary>
	public int unlockedLevelNodes;

	/// <summary>
	/// The amount of won level nodes in this world.
	/// </summary>
	public int wonLevelNodes;

	public int mastery;
}
