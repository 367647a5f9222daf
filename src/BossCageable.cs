/*
 * Tracks which cages hold an entity: the Caged set stores cage ids, CageEntity adds an id, and
 * UncageEntity removes one and drops the component once the set is empty, so hasCaged means at
 * least one cage.
 */
using System.Collections.Generic;
using Entitas;

[Core]
public class CageComponent : IComponent
{
}

[Core]
public class CagedComponent : IComponent
{
	public HashSet<int> entityIds;
}

public static class CagedComponentExtensions
{
	public static void CageEntity(this Entity other, Entity cage)
	{
		// The existing set is reused and modified in place, then passed to ReplaceCaged; adding an
		// id that is already there leaves the set unchanged.
		HashSet<int> entityIds = !other.hasCaged ? new HashSet<int>() : other.caged.entityIds;
		entityIds.Add(cage.id.value);
		other.ReplaceCaged(entityIds);
	}

	public static void UncageEntity(this Entity other, Entity cage)
	{
		if (other.hasCaged)
		{
			HashSet<int> entityIds = other.caged.entityIds;
			entityIds.Remove(cage.id.value);

			if (entityIds.Count == 0)
			{
				other.RemoveCaged();
			}
			else
			{
				other.ReplaceCaged(entityIds);
			}
		}
	}
}
