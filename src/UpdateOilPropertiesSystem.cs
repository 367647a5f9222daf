/*
 * Switches oil between two states based on its health, and links it to the pieces on its cell.
 * Health 2 is a cover: it can be damaged by neighbours, sits on layer priority 6, and blocks
 * matching, trickling and super-gem-eater eating for the entities sharing its cell. Health 1 is a
 * puddle: it is damaged only by gem piece types, sits on layer priority 1, and lifts those blocks.
 * Initialize applies the same logic to all existing oil, so the starting state matches health
 * before any change.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;
using UnityEngine;

public class UpdateOilPropertiesSystem : IReactiveSystem, IInitializeSystem, ISetPool, IEnsureComponents {
	Pool _corePool;

	public TriggerOnEvent trigger {	get { return CoreMatcher.Health.OnEntityAdded (); } }
	/// <summary>
	/// Only entities that still have both Health and Oil when Execute runs are passed in.
	/// </summary>
	public IMatcher ensureComponents { get { return Matcher.AllOf (CoreMatcher.Health, CoreMatcher.Oil); } }

	public void SetPool (Pool pool) {
		_corePool = pool;
	}
	public void Execute (List<Entity> entities) {
		foreach (Entity e in entities) {
			UpdatePropertiesForHealth (e, e.health.value);
		}
	}

	void UpdatePropertiesForHealth (Entity oilEntity, int health) {

		// Any other health value changes nothing.
		if (health == 1) {
			SetComponentsForPuddleState (oilEntity);
			OilPuddleInterplay (oilEntity);
		} else if (health == 2) {
			SetComponentsForCoverState (oilEntity);
			OilCoverInterplay (oilEntity);
		}
	}

	void SetComponentsForPuddleState (Entity entity) {
		entity.isDamagableByNeighbor = false;
		// An existing type set is reused and Gem is added to it. Otherwise a new set is created.
		var damageByPieceType = entity.hasDamageByPieceType ? entity.damageByPieceType.types : new HashSet<PieceType> ();
		damageByPieceType.Add (PieceType.Gem);
		entity.ReplaceDamageByPieceType (damageByPieceType);
		entity.isOilCover = false;
		entity.isOilPuddle = true;
		entity.ReplaceGridLayerPriority (1);
	}

	void SetComponentsForCoverState (Entity entity) {
		entity.isDamagableByNeighbor = true;
		if (entity.hasDamageByPieceType) {
			entity.RemoveDamageByPieceType ();
		}
		entity.isOilCover = true;
		entity.isOilPuddle = false;
		entity.ReplaceGridLayerPriority (6);
	}

	void OilPuddleInterplay (Entity oil) {
		// The oil itself sits at its own position, so it is removed from the list before the
		// blocks are released.
		var entities = _corePool.GetEntitiesWithPosition (oil.gridPosition.position);
		entities.Remove (oil);
		foreach (Entity e in entities) {

			e.RemoveDisableMatching (oil);
			e.RemoveDisableTrickling (oil);
		}

		// The cell is queried again because the earlier list was modified, and only entities whose
		// eating is currently disabled are released.
		var superGemEaterEatables = _corePool.GetEntitiesWithPosition (oil.gridPosition.position).Where (e => e.hasSuperGemEaterEatableDisabled);
		foreach (var eater in superGemEaterEatables) {
			eater.RemoveDisableSuperGemEaterEatable (oil);
		}
	}

	void OilCoverInterplay (Entity oil) {
		var entities = _corePool.GetEntitiesWithPosition (oil.gridPosition.position);
		entities.Remove (oil);
		foreach (Entity e in entities) {

			// An entity already blocked by this oil is skipped, because DisableMatching would
			// otherwise append a duplicate id. A hit on either list skips both calls.
			if (e.hasMatchableDisabled && e.matchableDisabled.ids.Contains (oil.id.value)) {
				continue;
			}
			if (e.hasTrickleableDisabled && e.trickleableDisabled.ids.Contains (oil.id.value)) {
				continue;
			}

			e.DisableMatching (oil);
			e.DisableTrickling (oil);
		}
		var superGemEaterEatables = _corePool.GetEntitiesWithPosition (oil.gridPosition.position).Where (e => e.isSuperGemEaterEatable);
		foreach (var eater in superGemEaterEatables) {
			if (eater.hasSuperGemEaterEatableDisabled && eater.superGemEaterEatableDisabled.ids.Contains (oil.id.value)) {
				continue;
			}
			eater.DisableSuperGemEaterEatable (oil);
		}
	}
	public void Initialize () {
		var oils = _corePool.GetEntities (Matcher.AllOf (CoreMatcher.Health, CoreMatcher.Oil));
		this.Execute (new List<Entity> (oils));
	}
}
