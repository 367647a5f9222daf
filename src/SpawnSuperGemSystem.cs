/*
 * When shaped matches are recorded, creates one super gem for each qualifying match and picks the
 * definition by match shape. Four in a column gives the row remover and four in a row the column
 * remover. Five-long, big and complex shapes give the colour remover, and L, T and plus give the
 * bomb. A spawn cell must be part of the match, allow super gem spawning, not block it and be
 * empty in the top game board layer, with the match intersection preferred.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entitas;
using Alsanor.Unity;

public class SpawnSuperGemSystem : ISetPool, IReactiveSystem
{
	PieceDefinitionsMap _map;
	Pool _pool;

	BasePieceDefinition _rowRemover;
	BasePieceDefinition _columnRemover;
	BasePieceDefinition _colorRemover;
	BasePieceDefinition _bomb;

	public SpawnSuperGemSystem( PieceDefinitionsMap map )
	{
		_map = map;
	}

	public TriggerOnEvent trigger
	{
		get { return CoreMatcher.ShapedMatches.OnEntityAdded(); }
	}

	public void SetPool( Pool pool )
	{
		// Definitions are looked up once, by symbol from the map's gem layer, so SetPool must run
		// before Execute.
		_rowRemover = _map.GameBoardElementDefinitionForSymbol( 'h', DefinitionLayer.Gems );
		_columnRemover = _map.GameBoardElementDefinitionForSymbol( 'v', DefinitionLayer.Gems );
		_colorRemover = _map.GameBoardElementDefinitionForSymbol( 'c', DefinitionLayer.Gems );
		_bomb = _map.GameBoardElementDefinitionForSymbol( 'b', DefinitionLayer.Gems );
		_pool = pool;
	}

	public void Execute( List<Entity> entities )
	{
		// Matches where no entity allows spawning are dropped first; canSpawnSuperGem then gates
		// each remaining one.
		var shapedMatches = _pool.shapedMatches.matches.Where( m => CanCreateSupergem(m) );
		foreach ( var shapedMatch in shapedMatches ) {
			if ( shapedMatch.canSpawnSuperGem ) {
				var flatGrid = Grid.CreateGridForActiveArea( _pool.GetEntities( CoreMatcher.GridPosition ), _pool.level.instance, _pool.activeArea,
				                                             GridFillOption.IgnoreDestroyed | GridFillOption.IgnoreBaseCellModifier ).GetTopGrid( CoreMatcher.GameboardElement );
				var freeSpawnPositions = new HashSet<IntVector2>(
					                         shapedMatch.entities
						.Where( e => e.allowsSpawnSupergemInShapedMatch && !e.doesBlockSpawnSupergems )
						.Select( e => e.gridPosition.position )
						.Where( pos => flatGrid[flatGrid.grid.GlobalToLocalUnsafe( pos )] == null ) );

				if ( freeSpawnPositions.Count > 0 ) {
					var spawnPos = DetermineSpawnPosition( shapedMatch.intersection.position, freeSpawnPositions );

					switch ( shapedMatch.type ) {
					case ShapedMatchType.FourVertical:
						// The match id is passed as the colour id and becomes a colour character
						// in CreateSuperGem.
						CreateSuperGem( _rowRemover, shapedMatch.id, spawnPos );
						break;
					case ShapedMatchType.FourHorizontal:
						CreateSuperGem( _columnRemover, shapedMatch.id, spawnPos );
						break;
					case ShapedMatchType.FiveHorizontal:
					case ShapedMatchType.FiveVertical:
					case ShapedMatchType.BigL:
					case ShapedMatchType.BigT:
					case ShapedMatchType.BigPlus:
					case ShapedMatchType.Complex:
						CreateSuperGem( _colorRemover, shapedMatch.id, spawnPos );
						break;
					case ShapedMatchType.L:
					case ShapedMatchType.T:
					case ShapedMatchType.Plus:
						CreateSuperGem( _bomb, shapedMatch.id, spawnPos );
						break;
					// Regular matches spawn nothing, even with free cells.
					case ShapedMatchType.Regular:
						break;
					}
				}
			}
		}
	}

	bool CanCreateSupergem( ShapedMatch shapedMatch )
	{
		return shapedMatch.entities.Any( e => e.allowsSpawnSupergemInShapedMatch );
	}

	IntVector2 DetermineSpawnPosition( IntVector2 intersection, HashSet<IntVector2> freeSpawnPositions )
	{
		// Holds the free cells for which ShouldAvoidSpawningAt is false; these are preferred.
		var undesiredSpawnPositions = new HashSet<IntVector2>(
			                              freeSpawnPositions
				.Where( pos => !_pool.ShouldAvoidSpawningAt( pos ) ) );

		// If every free cell should be avoided, the code falls back to all free cells: the
		// intersection if it is free, otherwise a random one.
		if ( undesiredSpawnPositions.Count == 0 ) {
			if ( freeSpawnPositions.Contains( intersection ) ) {
				return intersection;
			}
			var result = freeSpawnPositions.ToArray();
			return result[GameRandom.core.RandomInt( 0, result.Length )];
		}

		// Example: free cells (1,1), (2,1) and (3,1), intersection (2,1), and only (2,1) avoided.
		// The intersection is not preferred, so the gem goes to (1,1) or (3,1) at random.
		if ( undesiredSpawnPositions.Contains( intersection ) ) {
			return intersection;
		}
		var undesiredSpawnPositionsArray = undesiredSpawnPositions.ToArray();
		return undesiredSpawnPositionsArray[GameRandom.core.RandomInt( 0, undesiredSpawnPositionsArray.Length )];
	}

	void CreateSuperGem( BasePieceDefinition definition, int colorId, IntVector2 position )
	{
		// The gem gets a blank symbol and the colour character. isCreatedByMatch marks the new
		// entity until PhaseCleanupSystem removes CreatedByMatch.
		var properties = new GemProperties( ' ', GameBoardConverter.IntToChar( colorId ) );
		var entity = _pool.CreateEntity();
		definition.Apply( entity, definition.symbol, properties, position.x, position.y );
		entity.isCreatedByMatch = true;

	}
}
