/*
 * Chooses where a boss drops oil and spawns it. Each cell of the active-area grid gets its own oil
 * score times five plus the score of each in-bounds neighbor. One cell is picked at random from
 * those sharing the highest positive total. Oil is then laid on that cell and its in-bounds
 * neighbors: coverable puddles become covers, the center gets a new cover where allowed, and other
 * occupied, non-immune cells get a puddle. Each piece is tagged Boss3 and given an animation delay
 * and its direction from the center.
 */
using System.Collections.Generic;
using System.Linq;
using Cmd;
using Entitas;
using Log = NLog.Log;

public static class SpawnBossChildOil
{
	public static void Spawn(Pool corePool, BasePieceDefinition oilDefinition)
	{
		var grid = Grid.CreateGridForActiveArea(corePool.GetEntities(CoreMatcher.GridPosition), corePool.level.instance, corePool.activeArea, GridFillOption.IgnoreDestroyed);
		// Puddles are read from the base grid and covers from the top grid of the same board grid.
		var oilPuddleGrid = grid.GetBaseGrid(CoreMatcher.OilPuddle);
		var oilCoverGrid = grid.GetTopGrid(CoreMatcher.OilCover);

		var bestScoringPositions = new List<ScoreData>();

		//loop over every position and positions around and store the score in the bestScoringPositions list
		for (int x = 0; x < grid.Width; x++)
		{
			for (int y = 0; y < grid.Height; y++)
			{
				IntVector2 position = new IntVector2(x, y);
				ScoreData scoreData = GetPostionScore(position, grid, oilPuddleGrid, oilCoverGrid);

				bestScoringPositions.Add(scoreData);
			}
		}

		//find the highest scores and spawn oil in one of the highest scored positions
		var bestScoredPositions = bestScoringPositions
															.Where(s => s.score > (int)Score.None)
															.GroupBy(s => s.score)
															.OrderByDescending(g => g.Key)
															.Select(grp => new { positions = grp.ToArray() })
															.FirstOrDefault();
		// The query keeps positive scores and only the highest-scoring group, so null means no
		// cell scored above zero. For example, totals 17, 17 and 12 leave two candidates.
		if (bestScoredPositions != null)
		{
			IntVector2 position = bestScoredPositions.positions.RandomElement<ScoreData>(GameRandom.core.random).position;
			SpawnOil(position, corePool, grid, oilPuddleGrid, oilCoverGrid, oilDefinition);
		}
		else
		{
			Log.Debug("Could not spawn oil");
		}
	}

	/// <summary>
	/// Pairs a cell with its weighted neighborhood total.
	/// </summary>
	struct ScoreData
	{
		public int score;
		public readonly IntVector2 position;

		public ScoreData(IntVector2 position, int score)
		{
			this.position = position;
			this.score = score;
		}
	}

	/// <summary>
	/// These are per-cell suitability levels; ScoreForPosition never returns Undefined.
	/// </summary>
	enum Score
	{
		Undefined = -1,
		None = 0,
		Poor = 1,
		Good = 2,
		Best = 3
	}

	private static ScoreData GetPostionScore(IntVector2 position, Grid grid, FlatGrid oilPuddleGrid, FlatGrid oilCoverGrid)
	{
		int scoreSum = (int)ScoreForPosition(position, grid, oilPuddleGrid, oilCoverGrid) * 5; //the middle piece weighs five times as much as each neighbor

		IntVector2[] neighborPositions = position.GetNeighbors();

		// For example, a Best center (3 × 5 = 15) with two Good neighbors and the rest None sums
		// to 19.
		for (int i = 0; i < neighborPositions.Length; i++)
		{
			IntVector2 neighborPos = neighborPositions[i];

			// Out-of-bounds neighbors add nothing, so edge and corner cells have fewer terms.
			if (IsWithinBound(grid, neighborPos))
			{
				scoreSum += (int)ScoreForPosition(neighborPos, grid, oilPuddleGrid, oilCoverGrid);

			}
		}

		return new ScoreData(position, scoreSum);
	}

	//is within bounds
	private static bool IsWithinBound(Grid grid, IntVector2 position)
	{
		return position.x >= 0 && position.x < grid.Width
														&& position.y >= 0 && position.y < grid.Height;
	}

	//calcuate the scores
	private static Score ScoreForPosition(IntVector2 position, Grid grid, FlatGrid oilPuddleGrid, FlatGrid oilCoverGrid)
	{
		// The unsafe conversion relies on every caller passing in-bounds coordinates, whether from
		// the loops or checked with IsWithinBound.
		LocalPosition localPos = grid.CreateLocalPositionUnsafe(position.x, position.y);
		bool isImmune = IsAnyImmuneToOil(localPos, grid, OilImmunity.ImmuneToPuddleAndCover);

		// Empty cells and cells with a fully immune entity score None. A cover also gives None. A
		// puddle gives Good, or Poor if it cannot be covered. A bare cell gives Best, or Poor if
		// something there is cover-immune.
		if (HasAnythingAtPosition(localPos, grid) && !isImmune)
		{
			if (oilCoverGrid[localPos] != null)
			{
				return Score.None;
			}

			if (oilPuddleGrid[localPos] != null)
			{
				if (IsAnyImmuneToOil(localPos, oilPuddleGrid.grid, OilImmunity.ImmuneToCoverOnly))
				{
					return Score.Poor;
				}

				return Score.Good;
			}

			if (IsAnyImmuneToOil(localPos, grid, OilImmunity.ImmuneToCoverOnly))
			{
				return Score.Poor;
			}

			return Score.Best;
		}

		return Score.None;
	}

	private static bool IsAnyImmuneToOil(LocalPosition pos, Grid grid, OilImmunity immunity)
	{
		var entities = grid.GetAllAt(pos);
		if (entities == null)
		{
			return false;
		}

		// A cell whose only entity is a puddle counts as cover-immune, so a lone puddle scores
		// Poor and HandleSpawning leaves it unchanged.
		if (immunity == OilImmunity.ImmuneToCoverOnly && entities.Count == 1 && entities[0].isOilPuddle)
		{
			return true;
		}

		for (int i = 0; i < entities.Count; i++)
		{
			var e = entities[i];

			// Otherwise an entity matches only if its immunity type equals the requested one
			// exactly, so ImmuneToCoverOnly does not satisfy ImmuneToPuddleAndCover.
			if (e != null && e.hasImmuneToOil && e.immuneToOil.immunityType == immunity)
			{
				return true;
			}
		}

		return false;
	}

	private static bool HasAnythingAtPosition(LocalPosition pos, Grid grid)
	{
		var entities = grid[pos];
		return entities != null;
	}

	//create oil cover and oil puddle
	private static void SpawnOil(IntVector2 position, Pool corePool, Grid grid, FlatGrid oilPuddleGrid, FlatGrid oilCoverGrid, BasePieceDefinition oilDefinition)
	{
		IntVector2 target = position;
		// The center is handled first with isPrimarySpawnPoint true, and its direction to itself
		// is (0,0).
		HandleSpawning(position, target, corePool, true, grid, oilPuddleGrid, oilCoverGrid, oilDefinition);

		IntVector2[] neighborPositions = position.GetNeighbors();

		for (int i = 0; i < neighborPositions.Length; i++)
		{
			IntVector2 neighborPos = neighborPositions[i];

			if (IsWithinBound(grid, neighborPos))
			{
				HandleSpawning(neighborPos, target, corePool, false, grid, oilPuddleGrid, oilCoverGrid, oilDefinition);
			}
		}
	}

	//based on the position spawn either oil cover or the oil puddle
	private static void HandleSpawning(IntVector2 position, IntVector2 primaryPosition, Pool corePool, bool isPrimarySpawnPoint, Grid grid, FlatGrid oilPuddleGrid, FlatGrid oilCoverGrid, BasePieceDefinition oilDefinition)
	{
		LocalPosition localPos = grid.CreateLocalPositionUnsafe(position.x, position.y);
		// Empty cells receive no oil at all.
		if (HasAnythingAtPosition(localPos, grid))
		{
			if (oilPuddleGrid[localPos] != null)
			{
				if (!IsAnyImmuneToOil(localPos, oilPuddleGrid.grid, OilImmunity.ImmuneToCoverOnly))
				{
					// Converted puddles and new puddles wait for the spawn plus transform
					// duration, while a new center cover waits only for the spawn duration.
					TranformOilPuddleToCover(oilPuddleGrid[localPos])
						.AddOilSpawnedByBoss(isPrimarySpawnPoint, true, GetDirectionToTarget(primaryPosition, position))
							.AddAnimationDelay(AnimationDurations.instance.bossSpawnOilChildDuration + AnimationDurations.instance.bossTransformOilChildDuration);
				}
			}
			else
			{
				var isAnyImmuneToOilCoverOnly = IsAnyImmuneToOil(localPos, oilPuddleGrid.grid, OilImmunity.ImmuneToCoverOnly);
				// A primary cell with cover-immune contents falls through to the puddle branch,
				// which still requires that nothing there is fully immune.
				if (isPrimarySpawnPoint && !isAnyImmuneToOilCoverOnly)
				{
					SpawnOilCover(position, corePool, oilDefinition)
						.AddOilSpawnedByBoss(isPrimarySpawnPoint, false, GetDirectionToTarget(primaryPosition, position))
							.AddAnimationDelay(AnimationDurations.instance.bossSpawnOilChildDuration);
				}
				else
				{
					var isAnyImmuneToOil = IsAnyImmuneToOil(localPos, oilPuddleGrid.grid, OilImmunity.ImmuneToPuddleAndCover);
					if (!isAnyImmuneToOil)
					{
						SpawnOilPuddle(position, corePool, oilDefinition)
							.AddOilSpawnedByBoss(isPrimarySpawnPoint, false, GetDirectionToTarget(primaryPosition, position))
								.AddAnimationDelay(AnimationDurations.instance.bossSpawnOilChildDuration + AnimationDurations.instance.bossTransformOilChildDuration);
					}
				}
			}
		}
	}

	private static IntVector2 GetDirectionToTarget(IntVector2 primaryPosition, IntVector2 target)
	{
		// Each axis gives -1, 0 or 1, pointing from the center toward the cell. For example,
		// center (3,3) and neighbor (4,2) give (1,-1).
		int dirX = primaryPosition.x != target.x ? (primaryPosition.x >= target.x ? -1 : 1) : 0;
		int dirY = primaryPosition.y != target.y ? (primaryPosition.y >= target.y ? -1 : 1) : 0;

		return new IntVector2(dirX, dirY);
	}

	//transform an existing oil puddle associated with the boss into an oil cover
	private static Entity TranformOilPuddleToCover(Entity entity)
	{
		// Health 2 is the value SpawnOilCover uses, so the puddle becomes a cover in place and
		// keeps its other components.
		entity.ReplaceHealth(2);
		entity.ReplaceSpawnedByBoss(BossType.Boss3);
		return entity;
	}

	//spawn a new cover on an empty position
	private static Entity SpawnOilCover(IntVector2 position, Pool corePool, BasePieceDefinition oilDefinition)
	{
		return SpawnOilWithHealth(position, 2, corePool, oilDefinition);
	}

	//spawn a new puddle on an empty position
	private static Entity SpawnOilPuddle(IntVector2 position, Pool corePool, BasePieceDefinition oilDefinition)
	{
		return SpawnOilWithHealth(position, 1, corePool, oilDefinition);
	}

	private static Entity SpawnOilWithHealth(IntVector2 position, int health, Pool corePool, BasePieceDefinition oilDefinition)
	{
		Entity e = corePool.CreateEntity();

		// Covers and puddles use the same '@' definition and differ only in their health
		// character.
		oilDefinition.Apply(e, '@', new GemProperties(GameBoardConverter.IntToChar(health), '0'), position.x, position.y);

		e.ReplaceSpawnedByBoss(BossType.Boss3);

		return e;
	}
}
