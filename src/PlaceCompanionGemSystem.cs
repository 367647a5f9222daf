/*
 * When companion gem souls are added, turns a free host cell into a companion gem for each soul
 * and records that cell's position as the soul's destination. Each soul first tries the head of
 * the preferred spawn-position queue, then a random host outside the avoided positions, then a
 * random host anywhere. Hosts must have CompanionGemSpawnHost and lack CompanionGem and Destroy.
 * The grid used for the random searches is built once per batch, without destroyed entities and
 * base cell modifiers.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;
using Alsanor.Services.ErrorAnalytics;

public class PlaceCompanionGemSystem : ISetPool, IReactiveSystem {
	Pool _corePool;
	CompanionType[] _companions;
	ICompanionTypeDispenser companionGemDispenser;
	BaseDefinition _companionDef;

	/// <summary>
	/// One cached group per companion family, read by HasTarget to see if that family has anything
	/// to hit.
	/// </summary>
	Group _companion1Targets;
	Group _companion2Targets;
	Group _companion3Targets;
	Group _companion4Targets;
	Group _companion5Targets;
	Group _companion6Targets;
	Group _companion7Targets;
	PieceDefinitionsMap _map;
	/// <summary>
	/// Matches free spawn hosts: CompanionGemSpawnHost present, with no CompanionGem or Destroy
	/// component yet.
	/// </summary>
	private IMatcher _companionGemHostMatcher;


	public PlaceCompanionGemSystem(CompanionType[] companions, ICompanionTypeDispenser companionGemDispenser, PieceDefinitionsMap definitionsMap) {
		this.companionGemDispenser = companionGemDispenser;
		_companions = companions;
		_map = definitionsMap;

		_companionGemHostMatcher = Matcher.AllOf(CoreMatcher.CompanionGemSpawnHost)
			.NoneOf(CoreMatcher.CompanionGem, CoreMatcher.Destroy);
	}

	public TriggerOnEvent trigger { get { return CoreMatcher.CompanionGemSoul.OnEntityAdded(); } }

	public void SetPool(Pool pool) {
		_corePool = pool;

		// The companion gem definition is looked up once per pool, by symbol in the CompanionGem
		// layer.
		_companionDef = _map.DefinitionForSymbol('g', DefinitionLayer.CompanionGem);

		_companion1Targets = pool.GetGroup(CompanionFamily.CompanionFamily1.TargetMatcher());
		_companion2Targets = pool.GetGroup(CompanionFamily.CompanionFamily2.TargetMatcher());
		_companion3Targets = pool.GetGroup(CompanionFamily.CompanionFamily3.TargetMatcher());
		_companion4Targets = pool.GetGroup(CompanionFamily.CompanionFamily4.TargetMatcher());
		_companion5Targets = pool.GetGroup(CompanionFamily.CompanionFamily5.TargetMatcher());
		_companion6Targets = pool.GetGroup(CompanionFamily.CompanionFamily6.TargetMatcher());
		_companion7Targets = pool.GetGroup(CompanionFamily.CompanionFamily7.TargetMatcher());
	}
	public void Execute(List<Entity> entities) {
		// With no companion list the system does nothing, so the souls in this batch get no
		// destination.
		if (_companions != null) {
			var companionsWithTarget = _companions.Where(type => HasTarget(type.GetCompanionFamily())).ToArray();
			if (companionsWithTarget.Length == 0) {
				companionsWithTarget = _companions;
			}

			// Built once and shared by both random searches for every soul in the batch.
			Grid grid = Grid.CreateGridForActiveArea(_corePool.GetEntities(CoreMatcher.GridPosition), _corePool.level.instance,
				_corePool.activeArea, GridFillOption.IgnoreDestroyed | GridFillOption.IgnoreBaseCellModifier);

			ErrorAnalytics.AddBreadcrumb("Place companion gem");

			// If the preferred, unrestricted and restricted attempts all fail, the soul is left
			// without a SoulDestination.
			foreach (var e in entities) {
				if (!TrySpawningAtPreferredPosition(companionsWithTarget, e) &&
				    !TrySpawningAtUnrestrictedPosition(companionsWithTarget, grid, e)) {
					TrySpawningAtRestrictedPositions(companionsWithTarget, grid, e);
				}
			}
		}
	}

	/// <summary>
	/// Only the queue head is checked; if its cell has no free host, the head stays queued and the
	/// soul falls through to random placement. SingleOrDefault expects at most one free host per
	/// position.
	/// </summary>
	bool TrySpawningAtPreferredPosition(CompanionType[] spawnableCompanions, Entity soul) {
		if (_corePool.hasCompanionGemSpawnPositions && _corePool.companionGemSpawnPositions.preferred != null && _corePool.companionGemSpawnPositions.preferred.Count > 0) {
			IntVector2 spawnPosition = _corePool.companionGemSpawnPositions.preferred.Peek();
			Entity hostEntity = _corePool.GetEntities(_companionGemHostMatcher).SingleOrDefault(e => e.gridPosition.position == spawnPosition);

			if (hostEntity != null) {
				SpawnCompanionGemAtHost(hostEntity, spawnableCompanions, soul);
				UpdatePreferredSpawnPositionsComponent();
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Dequeues the used head and sets the same queue back through Replace, so the change goes
	/// through the pool's replace path.
	/// </summary>
	void UpdatePreferredSpawnPositionsComponent() {
		CompanionGemSpawnPositionsComponent tuple = _corePool.companionGemSpawnPositions;
		if (tuple.preferred.Count > 0) {
			tuple.preferred.Dequeue();
			_corePool.ReplaceCompanionGemSpawnPositions(tuple.preferred);
		}
	}

	/// <summary>
	/// Avoided positions are filtered out only when the pool has a SpawningAvoidPositions
	/// component.
	/// </summary>
	bool TrySpawningAtUnrestrictedPosition(CompanionType[] spawnableCompanions, Grid grid, Entity soul) {
		ErrorAnalytics.AddBreadcrumb("Attempt spawning companion gem at unrestricted position");

		Entity[] hostEntities = grid.GetTopGrid(_companionGemHostMatcher).ToArray();
		if (_corePool.hasSpawningAvoidPositions) {
			hostEntities = hostEntities.Where(e => !_corePool.ShouldAvoidSpawningAt(e.gridPosition.position)).ToArray();
		}

		return SelectHostAndSpawn(hostEntities, spawnableCompanions, soul);
	}

	/// <summary>
	/// Last resort: the same hosts without the avoid-position filter.
	/// </summary>
	bool TrySpawningAtRestrictedPositions(CompanionType[] spawnableCompanions, Grid grid, Entity soul) {
		ErrorAnalytics.AddBreadcrumb("Attempt spawning companion gem at restricted position");

		Entity[] hostEntities = grid.GetTopGrid(_companionGemHostMatcher).ToArray();
		return SelectHostAndSpawn(hostEntities, spawnableCompanions, soul);
	}

	/// <summary>
	/// Picks one host by a random index; returns false only when the host list is empty.
	/// </summary>
	bool SelectHostAndSpawn(Entity[] hostEntities, CompanionType[] spawnableCompanions, Entity soul) {
		if (hostEntities.Length > 0) {
			int index = GameRandom.core.RandomInt(0, hostEntities.Length);
			Entity hostEntity = hostEntities[index];
			SpawnCompanionGemAtHost(hostEntity, spawnableCompanions, soul);
			return true;
		}

		return false;
	}

	/// <summary>
	/// The gem variant comes from the soul's companion type, turned into a definition character,
	/// and the host's position is stored on the soul.
	/// </summary>
	void SpawnCompanionGemAtHost(Entity hostEntity, CompanionType[] spawnableCompanions, Entity soul) {
		var type = soul.companionGemSoul.companionType;
		_companionDef.Apply(hostEntity, GameBoardConverter.IntToChar((int)type));
		soul.AddSoulDestination(hostEntity.gridPosition.position);
	}

	/// <summary>
	/// True when the family's group has at least one entity inside the active area; a family
	/// outside the seven listed yields false.
	/// </summary>
	bool HasTarget(CompanionFamily companionFamily) {
		switch (companionFamily) {
			case CompanionFamily.CompanionFamily1: return _companion1Targets.GetEntities().InActiveArea(_corePool.activeArea).Length > 0;
			case CompanionFamily.CompanionFamily2: return _companion2Targets.GetEntities().InActiveArea(_corePool.activeArea).Length > 0;
			case CompanionFamily.CompanionFamily3: return _companion3Targets.GetEntities().InActiveArea(_corePool.activeArea).Length > 0;
			case CompanionFamily.CompanionFamily4: return _companion4Targets.GetEntities().InActiveArea(_corePool.activeArea).Length > 0;
			case CompanionFamily.CompanionFamily5: return _companion5Targets.GetEntities().InActiveArea(_corePool.activeArea).Length > 0;
			case CompanionFamily.CompanionFamily6: return _companion6Targets.GetEntities().InActiveArea(_corePool.activeArea).Length > 0;
			case CompanionFamily.CompanionFamily7: return _companion7Targets.GetEntities().InActiveArea(_corePool.activeArea).Length > 0;
		}

		return false;
	}
}
