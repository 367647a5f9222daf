/*
 * Pairs a grid position with whether a supergem may spawn there, and FromEntity takes that flag
 * from the entity's doesBlockSpawnSupergems value.
 */
using Entitas;

public struct MatchIntersection
{
	public IntVector2 position;

	public bool canSpawnSuperGem;

	public MatchIntersection(IntVector2 position, bool canSpawnSupergems)
	{
		this.position = position;
		this.canSpawnSuperGem = canSpawnSupergems;
	}

	public static MatchIntersection FromEntity(Entity e)
	{
		return new MatchIntersection(e.gridPosition.position, !e.doesBlockSpawnSupergems);
	}
}
