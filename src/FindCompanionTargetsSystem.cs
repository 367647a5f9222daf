/*
 * When active companion gems are added to the pool, picks targets for each companion type and
 * creates one companion-attack entity per type that found any. FindTargets walks five target
 * sources in priority order and takes random entities whose health equals the type's damage value
 * before widening to other health values, until the attack count is spent. GetTopTargets then maps
 * each pick to the topmost health-bearing entity on its cell, adds a frost or oil-puddle modifier
 * found on a gem's cell, and flags them all as targeted. The active-gems component is removed at
 * the end, so each batch is used once.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;

public class FindCompanionTargetsSystem : ISetPool, IReactiveSystem {
	Pool _pool;

	public FindCompanionTargetsSystem() {
	}


	public TriggerOnEvent trigger { get { return CoreMatcher.ActiveCompanionGems.OnEntityAdded(); } }

	public void SetPool(Pool pool) {
		_pool = pool;
	}

	public void Execute(List<Entity> entities) {
		if (!_pool.hasActiveCompanionGems) {
			return;
		}

		var attackCounts = _pool.activeCompanionGems.attackCountPerType;

		foreach (CompanionType type in attackCounts.Keys) {
			int attackCount = attackCounts[type];
			CompanionFamily family = type.GetCompanionFamily();
			int damage = CompanionHelper.GetDamageCountForCompanionType(type);

			// The fetchers ignore their lambda parameters and close over _pool and family; their
			// order sets priority: preferred, family, objective-specific, damageable outside
			// possible matches, then any damageable.
			List<Entity> targets = FindTargets(attackCount, damage, family,
				(Pool, CompanionFamily) => CompanionHelper.GetPreferedTargetsForCompanionFamily(_pool, family),
				(Pool, CompanionFamily) => CompanionHelper.GetTargetsForCompanionFamily(_pool, family),
				(Pool, CompanionFamily) => CompanionHelper.GetObjectiveSpecificTargets(_pool),
				(Pool, CompanionFamily) => CompanionHelper.GetDamageableTargetsNotPartOfPossibleMatch(_pool),
				(Pool, CompanionFamily) => CompanionHelper.GetDamageableTargets(_pool));

			// A type whose search found nothing gets no attack entity.
			if (targets.Count > 0) {
				List<Entity> addedTopTargets = GetTopTargets(targets);
				AddCompanionAttack(addedTopTargets, type);
			}
		}

		_pool.RemoveActiveCompanionGems();
	}

	/// <summary>
	/// Health values are tried from the preferred value up to 5, then from preferred-1 down to 1;
	/// preferred 3 tries 3, 4, 5, 2, 1. The HashSet stops any entity being picked twice across
	/// sources, and both loops stop once attackCount reaches zero.
	/// </summary>
	List<Entity> FindTargets(int attackCount, int preferedHealth, CompanionFamily family, params System.Func<Pool, CompanionFamily, Entity[]>[] entityFetchFuncs) {
		var allTargets = new HashSet<Entity>(EntityEqualityComparer.comparer);
		for (int i = 0; i < entityFetchFuncs.Length && attackCount > 0; i++) {
			int currentlyLookingForHealth = preferedHealth;
			Entity[] fetchedTargets = entityFetchFuncs[i](_pool, family);
			int increment = 1;
			while (currentlyLookingForHealth > 0 && attackCount > 0) {
				Entity[] innerTargets = fetchedTargets
					.Where(e => e.hasHealth && e.health.value == currentlyLookingForHealth && !allTargets.Contains(e))
					.ToArray();
				if (innerTargets.Length > 0) {
					List<Entity> innerAttackTargets = GetRandomTargetsForAttackCount(innerTargets, attackCount);
					attackCount -= innerAttackTargets.Count;
					foreach (Entity target in innerAttackTargets) {
						allTargets.Add(target);
					}
				}
				currentlyLookingForHealth += increment;
				if (currentlyLookingForHealth > 5) {
					increment = -1;
					currentlyLookingForHealth = preferedHealth - 1;
				}
				// Reaching zero ends the search in this source, including when preferred is 1 and
				// the switch downward lands on 0.
				if (currentlyLookingForHealth == 0) {
					break;
				}
			}
		}

		return allTargets.ToList();
	}

	/// <summary>
	/// The result can be longer than the input, because a modifier is inserted just before the gem
	/// it shares a cell with.
	/// </summary>
	List<Entity> GetTopTargets(List<Entity> targets) {
		Grid grid = Grid.CreateGridForActiveArea(_pool.GetEntities(CoreMatcher.GridPosition), _pool.level.instance, _pool.activeArea,
			GridFillOption.IgnoreDestroyed);
		FlatGrid topGrid = grid.GetTopGrid(CoreMatcher.Health);

		var addedTopTargets = new List<Entity>(targets.Count);
		for (int i = 0; i < targets.Count; i++) {
			IntVector2 position = targets[i].gridPosition.position;
			// Converts the board position to grid-local coordinates so both the top grid and the
			// full grid can be indexed.
			LocalPosition localPosition = topGrid.grid.GlobalToLocalUnsafe(position);

			Entity addedEntity = topGrid[localPosition];
			addedEntity.isTargetedByCompanion = true;
			if (addedEntity.hasPieceType && addedEntity.pieceType.value == PieceType.Gem) {
				var modifiersOnCell = grid[localPosition];
				if (modifiersOnCell != null) {
					// Looks among the entities on the same cell for a frost piece or an oil
					// puddle.
					Entity bcm = modifiersOnCell.FirstOrDefault(e => e != null && (e.pieceType.value == PieceType.Frost || e.isOilPuddle));
					if (bcm != null) {
						bcm.isTargetedByCompanion = true;
						addedTopTargets.Add(bcm);
					}
				}
			}

			addedTopTargets.Add(addedEntity);
		}

		return addedTopTargets;
	}

	/// <summary>
	/// The first entry becomes the main target and the rest are secondary; since a cell's modifier
	/// precedes its gem, a covered gem's modifier can lead.
	/// </summary>
	void AddCompanionAttack(List<Entity> targets, CompanionType companionType) {
		Entity target = targets.RemoveAndGetAt(0);

		Entity attackEntity = _pool.CreateEntity();
		attackEntity.AddCompanionAttack(companionType, target, targets.ToArray());
	}

	/// <summary>
	/// Draws up to attackCount distinct entities without replacement; when fewer exist, all of them
	/// come back in random order.
	/// </summary>
	static List<Entity> GetRandomTargetsForAttackCount(Entity[] targetArray, int attackCount) {
		List<Entity> targets = targetArray.ToList();
		List<Entity> selectedTargets = new List<Entity>();

		for (int i = 0; i < attackCount && targets.Count > 0; i++) {
			Entity selected = RemoveRandomElement(targets);
			selectedTargets.Add(selected);
		}

		return selectedTargets;
	}

	/// <summary>
	/// Removing the drawn entry means later draws cannot pick it again.
	/// </summary>
	static Entity RemoveRandomElement(List<Entity> targets) {
		int index = GameRandom.core.RandomInt(0, targets.Count);

		Entity retEntity = targets[index];
		targets.RemoveAt(index);
		return retEntity;
	}
}
