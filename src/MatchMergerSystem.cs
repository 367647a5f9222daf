/*
 * Reacts to new PartialMatch components by merging partial matches that share gems and turning the
 * rest into shaped matches. MergeMatches repeatedly pairs overlapping partial matches into new
 * partial-match entities and flags the consumed ones for destruction. SubmitMatches writes the
 * finished shapes into the pool's preshapedMatches. Intersection lists taken during a run are
 * tracked and pushed back to SagaPool when Execute ends.
 */
using System.Collections.Generic;
using Entitas;

public class MatchMergerSystem : ISetPool, IReactiveSystem, IEnsureComponents, IExcludeComponents
{
	Pool _core;

	Group _partialMatches;

	/// <summary>
	/// Holds every intersection list borrowed by MatchesIntersections so FreeIntersectionsPool can
	/// return them.
	/// </summary>
	Stack<List<MatchIntersection>> _matchIntersectionsPool;

	public TriggerOnEvent trigger { get { return CoreMatcher.PartialMatch.OnEntityAdded(); } }

	public IMatcher ensureComponents { get { return CoreMatcher.PartialMatch; } }

	public IMatcher excludeComponents { get { return CoreMatcher.Destroy; } }

	public void SetPool(Pool pool)
	{
		_core = pool;

		_partialMatches = _core.GetGroup(Matcher.AllOf(CoreMatcher.PartialMatch)
			.NoneOf(CoreMatcher.Destroy));

		_matchIntersectionsPool = new Stack<List<MatchIntersection>>();
	}

	public void Execute(List<Entity> entities)
	{
		var completedMatches = SagaPool.shapedMatchLists.Get();
		InitIntersectionsPool();
		MergeMatches(entities.ToArray(), completedMatches);

		SubmitMatches(completedMatches);
		FreeIntersectionsPool();

		SagaPool.shapedMatchLists.Push(completedMatches);
	}

	void InitIntersectionsPool()
	{
		_matchIntersectionsPool.Clear();
	}

	void FreeIntersectionsPool()
	{
		while (_matchIntersectionsPool.Count > 0) {
			SagaPool.partialMatchIntersectionsLists.Push(_matchIntersectionsPool.Pop());
		}
	}

	void SubmitMatches(List<ShapedMatch> matches)
	{
		if (_core.hasPreshapedMatches) {
			matches.AddRange(_core.preshapedMatches.matches);
		}
		// New shapes come first, followed by any already stored, and the whole array replaces the
		// component.
		_core.ReplacePreshapedMatches(matches.ToArray());
	}

	/// <summary>
	/// Each non-destroyed partial match is paired with the first other one that shares a gem. The
	/// pair becomes a new partial-match entity and the partner is flagged for destruction, while an
	/// unpaired match becomes a ShapedMatch. Every visited entity is flagged too, and the method
	/// recurses while the group still holds entities, so merged results are merged again.
	/// </summary>
	void MergeMatches(Entity[] entities, List<ShapedMatch> completedMatches)
	{
		for (int i = 0, length = entities.Length; i < length; i++) {
			var entity1 = entities[i];

			//skip destroyed entitites
			if (entity1.flagDestroy)
				continue;

			bool merged = false;
			for (int j = 0, l = entities.Length; j < l; j++) {
				var entity2 = entities[j];

				//skip merging with itself
				if (entity1 == entity2)
					continue;

				var match1 = entity1.partialMatch;
				var match2 = entity2.partialMatch;

				//if the matches share gems, merge them
				var mergedMatch = Merge(match1, match2);
				if (mergedMatch != null) {
					_core.CreateEntity().AddPartialMatch(mergedMatch.gems, mergedMatch.intersections);
					merged = true;
					entity2.flagDestroy = true;
					break;
				}
			}

			if (!merged) {
				// The last input's two swap cells are preferred as the center; without input, both
				// candidates are the zero position.
				var from = _core.hasInput ? new MatchIntersection(_core.input.to, true) : new MatchIntersection(IntVector2.zero, false);
				var to = _core.hasInput ? new MatchIntersection(_core.input.from, true) : new MatchIntersection(IntVector2.zero, false);

				var preferedIntersection = ChoosePrefferedIntersection(entity1.partialMatch.intersections, from, to);

				var shapededMatchType = GetMergedMatchType(entity1.partialMatch.gems);

				completedMatches.Add(new ShapedMatch(entity1.partialMatch.gems[0].colorId.value, shapededMatchType, preferedIntersection, entity1.partialMatch.gems));
			}
			entity1.flagDestroy = true;
		}

		if (_partialMatches.count > 0) {
			MergeMatches(_partialMatches.GetEntities(), completedMatches);
		}
	}

	/// <summary>
	/// Returns the first intersection at either preferred position, or the first in the list
	/// otherwise.
	/// </summary>
	MatchIntersection ChoosePrefferedIntersection(List<MatchIntersection> intersections, MatchIntersection prefferedIntersection1, MatchIntersection prefferedIntersection2)
	{
		for (int i = 0, l = intersections.Count; i < l; i++) {
			var intersection = intersections[i];
			if (intersection.position == prefferedIntersection1.position || intersection.position == prefferedIntersection2.position) {
				return intersection;
			}
		}
		return intersections[0];
	}

	/// <summary>
	/// Three gems in one row or column are Regular, four and five or more get the matching four or
	/// five shape, unaligned sets under 7 gems are L and larger ones Complex. Example: two 3-runs
	/// crossing at an end merge to 5 gems and give L, while two crossing 5-runs give 9 gems and
	/// Complex.
	/// </summary>
	ShapedMatchType GetMergedMatchType(Entity[] entities)
	{
		var inColumn = AllInColumn(entities);
		var inRow = AllInRow(entities);

		if(entities.Length < 3) {
			return ShapedMatchType.None;
		}
		if(inRow) {
			switch(entities.Length) {
				case 3: return ShapedMatchType.Regular;
				case 4: return ShapedMatchType.FourHorizontal;
				default: return ShapedMatchType.FiveHorizontal;
			}
		} else if(inColumn) {
			switch(entities.Length) {
				case 3: return ShapedMatchType.Regular;
				case 4: return ShapedMatchType.FourVertical;
				default: return ShapedMatchType.FiveVertical;
			}
		} else {
			if(entities.Length < 7) {
				return ShapedMatchType.L;
			}
		}
		return ShapedMatchType.Complex;
	}

	bool AllInRow(Entity[] entity)
	{
		var row = entity[0].gridPosition.position.y;
		for (int i = 0, l = entity.Length; i < l; i++) {
			var e = entity[i];
			if (e.gridPosition.position.y != row) {
				return false;
			}
		}
		return true;
	}

	bool AllInColumn(Entity[] entity)
	{
		var column = entity[0].gridPosition.position.x;
		for (int i = 0, l = entity.Length; i < l; i++) {
			var e = entity[i];
			if (e.gridPosition.position.x != column) {
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Returns null when no gem is shared, otherwise a new component with the deduplicated gems and
	/// one intersection per shared gem.
	/// </summary>
	PartialMatchComponent Merge(PartialMatchComponent m1, PartialMatchComponent m2)
	{
		var intersections = MatchesIntersections(m1, m2);
		PartialMatchComponent pm = null;
		if (intersections.Count > 0) {
			var gems = MergeGems(m1.gems, m2.gems);

			pm = new PartialMatchComponent();
			pm.gems = gems;
			pm.intersections = intersections;
		}
		return pm;
	}

	/// <summary>
	/// Keeps first occurrences in order, so [a,b,c] with [c,d,e] gives [a,b,c,d,e].
	/// </summary>
	Entity[] MergeGems(Entity[] gems1, Entity[] gems2)
	{
		var gemList = SagaPool.entityLists.Get();
		var completeList = SagaPool.entityLists.Get();
		completeList.AddRange(gems1);
		completeList.AddRange(gems2);

		for (int i = 0, l = completeList.Count; i < l; i++) {
			var gem = completeList[i];
			if (!gemList.Contains(gem)) {
				gemList.Add(gem);
			}
		}
		var result = gemList.ToArray();
		SagaPool.entityLists.Push(gemList);
		SagaPool.entityLists.Push(completeList);
		return result;
	}

	List<MatchIntersection> MatchesIntersections(PartialMatchComponent m1, PartialMatchComponent m2)
	{
		var intersections = SagaPool.partialMatchIntersectionsLists.Get();
		// Recorded even if no gem is shared and the list stays empty.
		_matchIntersectionsPool.Push(intersections);
		for (int i = 0, l = m1.gems.Length; i < l; i++) {
			var e1 = m1.gems[i];

			for (int j = 0, length = m2.gems.Length; j < length; j++) {
				var e2 = m2.gems[j];
				if (e1 == e2) {
					intersections.Add(MatchIntersection.FromEntity(e1));
				}
			}
		}
		return intersections;
	}
}
