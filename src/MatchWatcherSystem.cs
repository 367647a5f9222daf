/*
 * Looks for a three-in-line centered on each colored board entity when its board context or damage
 * is added, and creates a PartialMatch entity for each line found, with the center cell as its
 * only intersection. A longer run yields several overlapping partial matches, which
 * MatchMergerSystem later merges.
 */
using System.Collections.Generic;
using Entitas;

public class MatchWatcherSystem : ISetPool, IMultiReactiveSystem, IEnsureComponents, IExcludeComponents
{
	Pool _core;

	public TriggerOnEvent[] triggers {
		get {
			return new TriggerOnEvent[] {
				CoreMatcher.BoardContext.OnEntityAdded(),
				CoreMatcher.Damaged.OnEntityAdded()
			};
		}
	}

	public IMatcher ensureComponents { get { return Matcher.AllOf(CoreMatcher.ColorId, CoreMatcher.BoardContext); } }

	public IMatcher excludeComponents { get { return CoreMatcher.MatchableDisabled; } }

	public void SetPool(Pool pool)
	{
		_core = pool;
	}

	enum MatchOrientation {
		Vertical,
		Horizontal,
	}


	public void Execute(List<Entity> entities)
	{
		foreach (var e in entities) {
			// Both orientations are checked, so one entity can yield two partial matches.
			var matchH = GetMatch3(e, MatchOrientation.Horizontal);
			var matchV = GetMatch3(e, MatchOrientation.Vertical);
			if (matchH != null) {
				var intersection = SagaPool.partialMatchIntersectionsLists.Get();
				intersection.Add(MatchIntersection.FromEntity(e));

				_core.CreateEntity().AddPartialMatch(matchH, intersection);
			}

			if (matchV != null) {
				var intersection = SagaPool.partialMatchIntersectionsLists.Get();
				intersection.Add(MatchIntersection.FromEntity(e));

				_core.CreateEntity().AddPartialMatch(matchV, intersection);
			}
		}
	}

	Entity[] GetMatch3(Entity e, MatchOrientation orientation)
	{
		// Neighbour slots 2 and 3 serve horizontal checks and slots 0 and 1 vertical ones; gems
		// are stored as neighbour, center, neighbour.
		int neighbourIndex1 = orientation == MatchOrientation.Horizontal ? 2 : 0;
		int neighbourIndex2 = orientation == MatchOrientation.Horizontal ? 3 : 1;
		
		var neighbour1 = e.boardContext.neighbours[neighbourIndex1];
		var neighbour2 = e.boardContext.neighbours[neighbourIndex2];

		// The neighbour checks run first, so the color comparisons only read neighbours that are
		// non-null and colored.
		if (NeighboursCanBeMatched(neighbour1, neighbour2)
		    && AllInActiveArea(e, neighbour1, neighbour2)
		    && e.colorId.value == neighbour1.colorId.value
		    && e.colorId.value == neighbour2.colorId.value) {
			return new Entity[] { neighbour1, e, neighbour2 };
		}
		return null;
	}

	bool NeighboursCanBeMatched(Entity n1, Entity n2)
	{
		return n1 != null
			&& n2 != null
			&& !n1.flagDestroy
			&& !n2.flagDestroy
			&& !n1.hasMatchableDisabled
			&& !n2.hasMatchableDisabled
			&& n1.hasColorId
			&& n2.hasColorId;
	}

	/// <summary>
	/// All three entities need a grid position inside the pool's active area.
	/// </summary>
	bool AllInActiveArea(Entity e, Entity n1, Entity n2)
	{
		return e.hasGridPosition
			&& _core.activeArea.IsInActiveArea(e.gridPosition.position)
			&& n1.hasGridPosition
			&& _core.activeArea.IsInActiveArea(n1.gridPosition.position)
			&& n2.hasGridPosition
			&& _core.activeArea.IsInActiveArea(n2.gridPosition.position);
	}
}
