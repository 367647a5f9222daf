/*
 * Spawns a boss child on a move event, picking the kind by boss type: an item lover for Boss1, a
 * cage for Boss2, oil for Boss3. Definitions are resolved once in the constructor, and the boss
 * comes from a group of non-destroyed bosses with view info and a position.
 */
using Entitas;
using Alsanor.Services.ErrorAnalytics;

public class BossChildSpawnSystem : Entitas.ISetPool, Entitas.IReactiveSystem, Entitas.IReactiveExecuteSystem
{
	Entitas.Pool _pool;
	readonly BasePieceDefinition _itemLoverDefinition;
	readonly BasePieceDefinition _cageDefinition;
	readonly BasePieceDefinition _oilDefinition;
	Entitas.Group _bossMainEntityGroup;

	public BossChildSpawnSystem(PieceDefinitionsMap map) {
		_itemLoverDefinition = map.GameBoardElementDefinitionForSymbol('l', DefinitionLayer.ItemLovers);
		_cageDefinition = map.GameBoardElementDefinitionForSymbol('s', DefinitionLayer.Cages);
		_oilDefinition = map.GameBoardElementDefinitionForSymbol('@', DefinitionLayer.Oil);
	}

	#region ISetPool
	public void SetPool(Entitas.Pool pool) {
		_pool = pool;
		_bossMainEntityGroup = pool.GetGroup(Matcher
			.AllOf(CoreMatcher.Boss, CoreMatcher.BossViewControllerInfo, CoreMatcher.GridPosition)
			.NoneOf(CoreMatcher.Destroy));
	}
	#endregion

	#region Trigger
	public Entitas.TriggerOnEvent trigger {
		get {
			return CoreMatcher.MovesCount
		.OnEntityAdded();
		}
	}
	#endregion
	#region IReactiveExecuteSystem
	public void Execute(System.Collections.Generic.List<Entitas.Entity> entities) {
		var movesCount = entities.SingleEntity().movesCount.made;
		if (movesCount > 0 && _bossMainEntityGroup.count > 0 && !_pool.isBossChildSpawned) {
			SpawnIfNecessary(movesCount);
		}
		// Set even when nothing spawned, e.g. on a first event with zero moves, so the check above
		// fails while the flag stays true.
		_pool.isBossChildSpawned = true;
	}
	void SpawnIfNecessary(int movesMade) {
		var bossEntity = _bossMainEntityGroup.GetEntities().SingleEntity();

		var roomFloor = RoomsComponentExtensions.GetRoomFloor(_pool.rooms);
		var roomCeiling = RoomsComponentExtensions.GetRoomCeiling(_pool.rooms, _pool.level.instance);
		var levelPosition = bossEntity.gridPosition.position.y;
		// The boss row must lie in [floor, ceiling); a boss exactly on the ceiling row spawns
		// nothing.
		if (levelPosition >= roomFloor && levelPosition < roomCeiling) {
			var type = bossEntity.boss.id;

			// Spawns on multiples of the interval: with interval 3, moves 3 and 6 spawn and move 4
			// does not. Other boss types log the breadcrumb but spawn nothing.
			if (movesMade % bossEntity.boss.childSpawnInterval == 0) {
				ErrorAnalytics.AddBreadcrumb("Spawn boss child for type:" + type);
				if (type == BossType.Boss1) {
					SpawnBossChildItemLover.Spawn(_pool, bossEntity, _itemLoverDefinition);
				}
				else if (type == BossType.Boss2) {
					SpawnBossChildCage.Spawn(_pool, bossEntity, _cageDefinition);
				}
				else if (type == BossType.Boss3) {
					SpawnBossChildOil.Spawn(_pool, _oilDefinition);
				}
			}
		}
	}
	#endregion
}
