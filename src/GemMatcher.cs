/*
 * Finds runs of three or more same-colored gems on a grid built from the pool's active area, then
 * groups runs that share an entity into shaped matches. Row and column scans produce RegularMatch
 * runs. MergeMatches gathers touching runs into sets, MergeIntersectingMatches unions those sets
 * until nothing overlaps, and DetectShapes turns each set into one ShapedMatch with a chosen
 * intersection cell. Scratch lists come from SagaPool and are pushed back before returning, so
 * results are first copied into arrays or caller-owned lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entitas;

public static class GemMatcher
{
	private const int MIN_LENGTH_FOR_MATCH = 3;

	/// <summary>
	/// Entities with a grid position, excluding bandits, feed the grid built in
	/// FlatGridForGemMatcher.
	/// </summary>
	static IMatcher flatGridMatcher = Matcher.AllOf(CoreMatcher.GridPosition)
		.NoneOf(CoreMatcher.Bandit);

	/// <summary>
	/// Passed to GetBaseGrid so the scans only see cells with swappable, colored entities that are
	/// not matchable-disabled.
	/// </summary>
	static IMatcher baseGridMatcher = Matcher.AllOf(CoreMatcher.Swappable, CoreMatcher.ColorId)
		.NoneOf(CoreMatcher.MatchableDisabled);

	/// <summary>
	/// Builds the grid when none is given, runs the full search on pooled lists and returns a copy
	/// of the shaped results.
	/// </summary>
	public static ShapedMatch[] FindMatches(Pool pool, FlatGrid flatGrid = null)
	{
		flatGrid = flatGrid ?? FlatGridForGemMatcher(pool);
		
		var regularMatchLists = SagaPool.regularMatchLists.Get();
		var shapedMatchLists = SagaPool.shapedMatchLists.Get();

		FindMatches(pool, regularMatchLists, shapedMatchLists, flatGrid);

		// The copy must come before the pushes, because a pushed list can be handed out again by
		// SagaPool.
		var result = shapedMatchLists.ToArray();

		SagaPool.regularMatchLists.Push(regularMatchLists);
		SagaPool.shapedMatchLists.Push(shapedMatchLists);
		return result;
	}

	/// <summary>
	/// Appends to shapedMatchesResult without clearing it, while regularMatchResults is cleared and
	/// refilled first.
	/// </summary>
	public static void FindMatches(Pool pool, List<RegularMatch> regularMatchResults, List<ShapedMatch> shapedMatchesResult, FlatGrid flatGrid = null)
	{
		flatGrid = flatGrid ?? FlatGridForGemMatcher(pool);

		FindRegularMatches(pool, regularMatchResults, flatGrid);

		MergeMatches(regularMatchResults, shapedMatchesResult);
	}

	public static FlatGrid FlatGridForGemMatcher(Pool pool)
	{
		// The grid ignores destroyed entities and base cell modifiers before baseGridMatcher
		// narrows it.
		return Grid.CreateGridForActiveArea(pool.GetEntities(flatGridMatcher), pool.level.instance, pool.activeArea, GridFillOption.IgnoreDestroyed | GridFillOption.IgnoreBaseCellModifier)
		           .GetBaseGrid(baseGridMatcher);
	}

	public static RegularMatch[] FindRegularMatches(Pool pool, FlatGrid flatGrid = null)
	{
		flatGrid = flatGrid ?? FlatGridForGemMatcher(pool);
		var regularMatchLists = SagaPool.regularMatchLists.Get();
		FindRegularMatches(pool, regularMatchLists, flatGrid);
		var result = regularMatchLists.ToArray();
		SagaPool.regularMatchLists.Push(regularMatchLists);
		return result;
	}

	public static void FindRegularMatches(Pool pool, List<RegularMatch> regularMatches, FlatGrid flatGrid)
	{
		// Clearing lets callers pass a reused list; horizontal runs are added before vertical
		// ones.
		regularMatches.Clear();
		int columns = flatGrid.grid.Width;
		int rows = flatGrid.grid.Height;

		AddMatchesHorizontally(flatGrid, regularMatches, columns, rows);

		AddMatchesVertically(flatGrid, regularMatches, columns, rows);
	}

	/// <summary>
	/// Reports every 2x2 block whose four cells hold entities of one color, in a new list.
	/// Overlapping blocks each count, so a 3-wide, 2-tall block of one color yields two squares.
	/// Stopping at rows - 1 and columns - 1 keeps x + 1 and y + 1 inside the grid.
	/// </summary>
	public static List<RegularMatch> FindSquareMatches(Pool pool, FlatGrid flatGrid)
	{
		int columns = flatGrid.grid.Width;
		int rows = flatGrid.grid.Height;

		List<RegularMatch> squareMatches = new List<RegularMatch>();
		for (int y = 0; y < rows - 1; y++) {
			Entity e2 = flatGrid[flatGrid.grid.CreateLocalPositionUnsafe(0, y)];

			for (int x = 0; x < columns - 1; x++) {
				Entity e1 = flatGrid[flatGrid.grid.CreateLocalPositionUnsafe(x, y)];
				if (e1 == null || !e1.hasColorId)
					continue;

				Entity e3 = flatGrid[flatGrid.grid.CreateLocalPositionUnsafe(x, y + 1)];
				Entity e4 = flatGrid[flatGrid.grid.CreateLocalPositionUnsafe(x + 1, y + 1)];
				// e1 is at (x, y), e5 at (x + 1, y), e3 at (x, y + 1) and e4 at (x + 1, y + 1).
				Entity e5 = flatGrid[flatGrid.grid.CreateLocalPositionUnsafe(x + 1, y)];

				if (e3 == null || !e3.hasColorId)
					continue;

				if (e4 == null || !e4.hasColorId)
					continue;

				if (e5 == null || !e5.hasColorId)
					continue;

				var color = e1.colorId.value;
				if (color == e3.colorId.value && color == e4.colorId.value && color == e5.colorId.value) {
					squareMatches.Add(new RegularMatch(color, new Entity[] { e1, e3, e4, e5 }));
				}
			}
		}
		return squareMatches;
	}

	/// <summary>
	/// Grows matchesInLine while each cell's color equals the next cell's and flushes it when they
	/// differ. Example for a row A A A B: the list starts as [e0], columns 0 and 1 add e1 and e2,
	/// column 2 sees A against B, records a run of three with color A and restarts with [e3], and
	/// column 3 compares B with -2 and drops the single entry.
	/// </summary>
	static void AddMatchesHorizontally(FlatGrid flatGrid, List<RegularMatch> regularMatches, int columns, int rows)
	{
		var matchesInLine = SagaPool.entityLists.Get();

		for (int row = 0; row < rows; row++) {
			var swappableEntity = flatGrid[flatGrid.grid.CreateLocalPositionUnsafe(0, row)];

			matchesInLine.Add(swappableEntity);
			for (int column = 0; column < columns; column++) {
				var entity = flatGrid[flatGrid.grid.CreateLocalPositionUnsafe(column, row)];

				// The two sentinels differ, so two empty cells never extend a run, and past the
				// last column the comparison is always against -2.
				int entityColorId = -1;
				if (entity != null) {
					entityColorId = entity.colorId.value;
				}

				var swapableEntity = (column + 1 >= columns) ? null : flatGrid[flatGrid.grid.CreateLocalPositionUnsafe(column + 1, row)];

				int swapableColorId = -2;
				if (swapableEntity != null) {
					swapableColorId = swapableEntity.colorId.value;
				}

				if (entityColorId == swapableColorId) {
					matchesInLine.Add(swapableEntity);
				} else {
					// The run is recorded under the current cell's color, which every entity in
					// the run shares.
					if (matchesInLine.Count >= MIN_LENGTH_FOR_MATCH) {
						regularMatches.Add(new RegularMatch(entityColorId, matchesInLine.ToArray()));
					}
					matchesInLine.Clear();
					matchesInLine.Add(swapableEntity);
				}

				//end of row
				if (column == columns) {
					if (matchesInLine.Count >= MIN_LENGTH_FOR_MATCH) {
						regularMatches.Add(new RegularMatch(entityColorId, matchesInLine.ToArray()));
					}
				}
			}
			// Drops the leftover single entry so the next row starts from its own first cell.
			matchesInLine.Clear();
		}

		SagaPool.entityLists.Push(matchesInLine);
	}

	/// <summary>
	/// Same scan as AddMatchesHorizontally, run along each column by increasing row index.
	/// </summary>
	static void AddMatchesVertically(FlatGrid flatGrid, List<RegularMatch> regularMatches, int columns, int rows)
	{
		var matchesInLine = SagaPool.entityLists.Get();
		for (int column = 0; column < columns; column++) {
			var swapableEntity = flatGrid[flatGrid.grid.CreateLocalPositionUnsafe(column, 0)];

			matchesInLine.Add(swapableEntity);
			for (int row = 0; row < rows; row++) {
				var entity = flatGrid[flatGrid.grid.CreateLocalPositionUnsafe(column, row)];

				int entityColorId = -1;
				if (entity != null)
					entityColorId = entity.colorId.value;

				var topSwapableEntity = (row + 1 >= rows) ? null : flatGrid[flatGrid.grid.CreateLocalPositionUnsafe(column, row + 1)];

				int swapableColorId = -2;
				if (topSwapableEntity != null)
					swapableColorId = topSwapableEntity.colorId.value;

				if (entityColorId == swapableColorId) {
					matchesInLine.Add(topSwapableEntity);
				} else {
					if (matchesInLine.Count >= MIN_LENGTH_FOR_MATCH) {
						regularMatches.Add(new RegularMatch(entityColorId, matchesInLine.ToArray()));
					}
					matchesInLine.Clear();
					matchesInLine.Add(topSwapableEntity);
				}
				//end of column
				if (row == rows) {
					if (matchesInLine.Count >= MIN_LENGTH_FOR_MATCH) {
						regularMatches.Add(new RegularMatch(entityColorId, matchesInLine.ToArray()));
					}
				}
			}
			matchesInLine.Clear();
		}
		SagaPool.entityLists.Push(matchesInLine);
	}

	/// <summary>
	/// For each run i, builds a set holding it and every later run that shares an entity with it,
	/// so a horizontal and a vertical run crossing at one gem land in one set. The sets are then
	/// fully merged and shaped, and the shapes are appended to shapedMatchesResult.
	/// </summary>
	public static void MergeMatches(List<RegularMatch> matches, List<ShapedMatch> shapedMatchesResult)
	{
		var mergedMatchesLists = SagaPool.regularMatchSetLists.Get();
		for (int i = 0; i < matches.Count; i++) {
			RegularMatch match = matches[i];
			var sameMatches = new HashSet<RegularMatch>();
			sameMatches.Add(match);
			mergedMatchesLists.Add(sameMatches);

			for (int j = i + 1; j < matches.Count; j++) {
				RegularMatch otherMatch = matches[j];

				bool intersect = CheckMatchesIntersect(match, otherMatch);
				//merge intersecting matches together
				if (intersect) {
					sameMatches.Add(otherMatch);
				}
			}
		}
		//merge
		var completelyMergedMatches = MergeIntersectingMatches(mergedMatchesLists);

		var shapedMatches = DetectShapes(completelyMergedMatches);

		if (shapedMatches.Count > 0) {
			shapedMatchesResult.AddRange(shapedMatches);
		}

		SagaPool.regularMatchSetLists.Push(mergedMatchesLists);
	}

	static bool CheckMatchesIntersect(RegularMatch match, RegularMatch otherMatch)
	{
		for (int i = 0; i < match.entities.Length; i++) {
			var entity = match.entities[i];
			for (int j = 0; j < otherMatch.entities.Length; j++) {
				var otherEntity = otherMatch.entities[j];
				if (entity == otherEntity)
					return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Merges intersecting matches. For example one h-match and one v-match crossing in one point.
	/// </summary>
	/// <param name="intersectingMatches">Intersecting matches.</param>
	/// <returns>The intersecting matches.</returns>
	static List<HashSet<RegularMatch>> MergeIntersectingMatches(List<HashSet<RegularMatch>> intersectingMatches)
	{
		// Sets kept in this pass; each kept set absorbs every other set that shares a RegularMatch
		// with it.
		List<HashSet<RegularMatch>> mergedMatches = new List<HashSet<RegularMatch>>(8);
		List<HashSet<RegularMatch>> handledMatches = SagaPool.regularMatchSetLists.Get();
		handledMatches.Clear();

		bool mergedAtLeastOneMatch = false;

		for (int i = 0; i < intersectingMatches.Count; i++) {
			var matchSet1 = intersectingMatches[i];

			if (!handledMatches.Contains(matchSet1)) {
				handledMatches.Add(matchSet1);
				mergedMatches.Add(matchSet1);

				for (int j = 0; j < intersectingMatches.Count; j++) {
					var matchSet2 = intersectingMatches[j];
					if (matchSet1 != matchSet2 && matchSet1.Overlaps(matchSet2)) {
						matchSet1.UnionWith(matchSet2);
						handledMatches.Add(matchSet2);
						mergedAtLeastOneMatch = true;
					}
				}
			}
		}
		SagaPool.regularMatchSetLists.Push(handledMatches);

		// Calls itself on the kept sets whenever this pass unioned anything, and returns once a
		// pass finds nothing to union. Example: {a,b}, {b,c}, {c,d} become {a,b,c,d} in the first
		// pass, and the second pass sees one set and stops.
		if (mergedAtLeastOneMatch)
			return MergeIntersectingMatches(mergedMatches);
		return mergedMatches;
	}

	/// <summary>
	/// A single run is shaped by its length: 4 gives a four shape, more than 4 a five shape, and
	/// anything else regular. Two runs get an L, T or Plus, and three or more become Complex.
	/// </summary>
	static List<ShapedMatch> DetectShapes(List<HashSet<RegularMatch>> mergedMatches)
	{
		List<ShapedMatch> shapedMatches = new List<ShapedMatch>(8);
		foreach (var m in mergedMatches) {
			var mergedRegularMatches = new List<RegularMatch>(m);
			if (mergedRegularMatches.Count == 1) {
				var regularMatch = mergedRegularMatches[0];

				if (regularMatch.length == 4) {
					shapedMatches.Add(GetMatch4Shape(regularMatch));
				} else if (regularMatch.length > 4) {
					shapedMatches.Add(GetMatch5Shape(regularMatch));
				} else {
					shapedMatches.Add(GetRegularMatchShape(regularMatch));
				}
			} else if (mergedRegularMatches.Count == 2) {
				shapedMatches.Add(CreateShapedMatchFromTwoMatches(mergedRegularMatches[0], mergedRegularMatches[1]));
			} else {
				shapedMatches.Add(CreateShapedMatchFromMultipleMatches(mergedRegularMatches));
			}
		}
		return shapedMatches;
	}

	/// <summary>
	/// Uses the first entity found in both runs. If it is at an end of both runs the shape is L, at
	/// an end of one run it is T, and inside both it is Plus. The Big variant applies when either
	/// run has more than 4 entities. Example: a 3-run's middle meeting a 5-run's end gives BigT.
	/// Returns null when no entity is shared.
	/// </summary>
	static ShapedMatch CreateShapedMatchFromTwoMatches(RegularMatch match, RegularMatch otherMatch)
	{
		for (int i = 0, length = match.entities.Length; i < length; i++) {
			var entity = match.entities[i];

			for (int j = 0, oLength = otherMatch.entities.Length; j < oLength; j++) {
				var otherEntity = otherMatch.entities[j];

				if (entity == otherEntity) {

					var type = ShapedMatchType.None;
					var firstEntityInMatch = (i == 0 || i == length - 1);
					var firstEntityInOtherMatch = (j == 0 || j == oLength - 1);
					var is5Match = match.entities.Length > 4 || otherMatch.entities.Length > 4;
					if(firstEntityInMatch) {
						if(firstEntityInOtherMatch) {
							type = is5Match ? ShapedMatchType.BigL : ShapedMatchType.L;
						} else {
							type = is5Match ? ShapedMatchType.BigT : ShapedMatchType.T;
						}
					} else if(firstEntityInOtherMatch) {
						type = is5Match ? ShapedMatchType.BigT : ShapedMatchType.T;
					} else {
						type = is5Match ? ShapedMatchType.BigPlus : ShapedMatchType.Plus;
					}
					// The runs are concatenated as they are, so the shared entity appears twice in
					// the array.
					var newEntities = new Entity[match.entities.Length + otherMatch.entities.Length];

					Array.Copy(match.entities, 0, newEntities, 0, match.entities.Length);
					Array.Copy(otherMatch.entities, 0, newEntities, match.entities.Length, otherMatch.entities.Length);

					var intersectionPosition = entity.gridPosition.position;
					// Only the first run's entities are candidates, and the shared cell is
					// preferred.
					var intersection = GetIntersection(match.entities, intersectionPosition);

					return new ShapedMatch(match.id, type, intersection, newEntities);
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Concatenates all runs' entities, keeping duplicates, prefers one chosen at random and labels
	/// the set Complex with the first run's id.
	/// </summary>
	static ShapedMatch CreateShapedMatchFromMultipleMatches(List<RegularMatch> matches)
	{
		var entityList = SagaPool.entityLists.Get();
		foreach(var m in matches) {
			entityList.AddRange(m.entities);
		}
		var entites = entityList.ToArray();
		SagaPool.entityLists.Push(entityList);
		//choose random entity as intersection
		var intersectionEntityIndex = GameRandom.core.RandomInt(0, entites.Length);
		var intersectionPosition = entites[intersectionEntityIndex].gridPosition.position;

		var intersection = GetIntersection(entites, intersectionPosition);
		return new ShapedMatch(matches[0].id, ShapedMatchType.Complex, intersection, entites);
	}

	static ShapedMatch GetRegularMatchShape(RegularMatch match)
	{
		var shape = ShapedMatchType.Regular;
		// A three-run prefers its middle entity.
		var intersectionPosition = match.entities[1].gridPosition.position;
		var intersection = GetIntersection(match.entities, intersectionPosition);
		return new ShapedMatch(match.id, shape, intersection, match.entities);
	}

	static ShapedMatch GetMatch4Shape(RegularMatch match)
	{
		var firstPos = match.entities[0].gridPosition.position;
		var secondPos = match.entities[1].gridPosition.position;

		// The first two entities sharing an x coordinate selects FourHorizontal, otherwise
		// FourVertical; both middle entities are preferred.
		bool isHorizontal = firstPos.x == secondPos.x;

		var shape = isHorizontal ? ShapedMatchType.FourHorizontal : ShapedMatchType.FourVertical;
		var intersectionPosition = match.entities[1].gridPosition.position;
		var intersectionPositionSecond = match.entities[2].gridPosition.position;
		var intersection = GetIntersection(match.entities, intersectionPosition, intersectionPositionSecond);
		return new ShapedMatch(match.id, shape, intersection, match.entities);
	}

	static ShapedMatch GetMatch5Shape(RegularMatch match)
	{
		var firstPos = match.entities[0].gridPosition.position;
		var secondPos = match.entities[1].gridPosition.position;

		bool isHorizontal = firstPos.x == secondPos.x;
		var shape = isHorizontal ? ShapedMatchType.FiveHorizontal : ShapedMatchType.FiveVertical;
		var intersectionPosition = match.entities[2].gridPosition.position;

		var intersection = GetIntersection(match.entities, intersectionPosition);
		return new ShapedMatch(match.id, shape, intersection, match.entities);
	}

	/// <summary>
	/// Entities that block supergem spawning are excluded. Among the rest, the first with a Swap
	/// component wins outright. Failing that, a random candidate at a preferred position is used,
	/// then any random candidate. Only when every entity blocks spawning is a random entity
	/// returned with canSpawnSuperGem false.
	/// </summary>
	static MatchIntersection GetIntersection(Entity[] entities, params IntVector2[] preferedPositions)
	{
		var possibleIntersections = entities.Where(e => !e.doesBlockSpawnSupergems).ToArray();
		foreach (var intersection in possibleIntersections) {
			if (intersection.hasSwap) {
				return new MatchIntersection(intersection.gridPosition.position, true);
			}
		}

		var preferedMatchIntersections = possibleIntersections.Where(e => preferedPositions.Contains(e.gridPosition.position)).ToArray();

		if (preferedMatchIntersections.Length > 0) {
			int randomindex = GameRandom.core.RandomInt(0, preferedMatchIntersections.Length);
			return new MatchIntersection(preferedMatchIntersections[randomindex].gridPosition.position, true);
		} else if (possibleIntersections.Length > 0) {
			return new MatchIntersection(possibleIntersections[GameRandom.core.RandomInt(0, possibleIntersections.Length)].gridPosition.position, true);
		} else {
			return new MatchIntersection(entities[GameRandom.core.RandomInt(0, entities.Length)].gridPosition.position, false);
		}
	}
}
