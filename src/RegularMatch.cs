/*
 * A run of matched entities with an id; GemMatcher passes the run's color as that id.
 */
using Entitas;

public class RegularMatch
{
	readonly Entity[] _entities;
	readonly int _id;

	public Entity[] entities { get { return _entities; } }

	public int id { get { return _id; } }

	public int length { get { return _entities.Length; } }

	public RegularMatch(int id, Entity[] entities)
	{
		_id = id;
		_entities = entities;
	}
}
