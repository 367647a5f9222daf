/*
 * Builds a columns-by-rows grid of entity sets for whatever entities a matcher selects, after
 * checking that the matcher includes component index 88.
 */
using System;
using System.Collections.Generic;
using Entitas;

public static class GameBoardHelper
{
    public const int DEFAULT_ACTIVE_AREA_HEIGHT = 9;
    
	public static HashSet<Entity>[,] CreateGrid3D(Pool pool, IMatcher matcher)
	{
		ValidateMatcher(matcher);
		var level = pool.level.instance;
		var grid = new HashSet<Entity>[level.columns, level.rows];
		
		for (int x = 0; x < level.columns; x++) {
			for (int y = 0; y < level.rows; y++) {
				// Every cell gets its own empty set, so lookups never see null.
				grid[x, y] = new HashSet<Entity>(EntityEqualityComparer.comparer);
			}
		}

		var entities = pool.GetEntities(matcher);
		foreach (var entity in entities) {
			// Entities flagged for destruction are left out, and positions outside the level size
			// throw.
			if (entity.flagDestroy)
				continue;
			var pos = entity.gridPosition.position;
			grid[pos.x, pos.y].Add(entity);
		}
		return grid;
	}

	static void ValidateMatcher(IMatcher matcher)
	{
		foreach (var index in matcher.indices) {
			if (index == 88) {
				return;
			}
		}

		throw new Exception("Matcher does not contain GridPosition");
	}
}
