/*
 * Describes a swap between two cells and the entities it would match. Two moves are equal whatever
 * their direction, and MergeWith joins the matched entities of two descriptions of the same swap.
 */
using System.Collections.Generic;
using Entitas;

[Core]
public class PartialPossibleMoveComponent : IComponent
{
	public IntVector2 from;

	public IntVector2 to;

	public Entity swappedEntity;

	public Entity otherSwappedEntity;

	public Entity[] matchedEntities;

	/// <summary>
	/// True when both use the same two cells, in either order.
	/// </summary>
	public bool IsSameMoveAs(PartialPossibleMoveComponent other)
	{
		return (from.Equals(other.from) && to.Equals(other.to))
				|| (from.Equals(other.to) && to.Equals(other.from));
	}

	/// <summary>
	/// Returns null for a different move, otherwise a new component keeping this side's cells and
	/// swapped entities, with this side's matched entities followed by any of the other's not
	/// already present.
	/// </summary>
	public PartialPossibleMoveComponent MergeWith(PartialPossibleMoveComponent other)
	{
		PartialPossibleMoveComponent m1 = null;

		if (IsSameMoveAs(other)) {
			var matchedEntitiesList = SagaPool.entityLists.Get();
			matchedEntitiesList.AddRange(matchedEntities);
			for (int i = 0; i < other.matchedEntities.Length; i++) {
				bool shouldAdd = true;
				for (int j = 0; j < matchedEntitiesList.Count; j++) {
					if (other.matchedEntities[i] == matchedEntitiesList[j]) {
						shouldAdd = false;
						break;
					}
				}
				if (shouldAdd) {
					matchedEntitiesList.Add(other.matchedEntities[i]);
				}
			}

			m1 = new PartialPossibleMoveComponent {
				from = this.from,
				to = this.to,
				swappedEntity = swappedEntity,
				otherSwappedEntity = otherSwappedEntity,
				matchedEntities = matchedEntitiesList.ToArray()
			};
			SagaPool.entityLists.Push(matchedEntitiesList);
		}
		return m1;
	}

	public override string ToString()
	{
		var ids = string.Empty;
		foreach (var e in matchedEntities) {
			ids += e.id.value + " ";
		}
		return string.Format("[PartialPossibleMove: from={0}, to={1} with {2}", from, to, ids);
	}
}
