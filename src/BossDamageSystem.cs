/*
 * Each time a Damaged component is added, Execute regroups every Boss entity in the pool by boss
 * id, not only the triggering ones, and treats each group as one shared health pool. For each
 * group, damagers are merged by uid and their damage is totalled by
 * ApplyDamageSystem.DoneByDamagers. That total is subtracted from the group's lowest health and
 * written back to every member. When the result is zero or less, each member is flagged for
 * destruction and a blank 'X' gem is created at its cell.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;

/*
Boss pieces do not receive damage directly.

This system reacts to Damaged components being added, gathers up the distinct damagers of all boss cells of a group,
and synchronizes their health with the lowest health boss of the group minus the damage done.
 */

public class BossDamageSystem : ISetPool, IReactiveSystem, IEnsureComponents
{
	Pool _corePool;
	BasePieceDefinition _blankDefinition;

	public BossDamageSystem(PieceDefinitionsMap pieceDefinitionsMap)
	{
		// The 'X' gem-layer definition is looked up once here and reused for every blank piece
		// created on a dying boss cell.
		_blankDefinition = pieceDefinitionsMap.GameBoardElementDefinitionForSymbol('X', DefinitionLayer.Gems);
	}

	public TriggerOnEvent trigger { get { return Matcher.AllOf(CoreMatcher.Damaged).OnEntityAdded(); } }

	/// <summary>
	/// Triggered entities lacking Boss, Health or Damaged are filtered out before Execute, yet
	/// Execute does not read that list and queries all bosses from the pool.
	/// </summary>
	public IMatcher ensureComponents { get { return Matcher.AllOf(CoreMatcher.Boss, CoreMatcher.Health, CoreMatcher.Damaged); } }

	public void SetPool(Pool pool)
	{
		_corePool = pool;
	}

	public void Execute(List<Entity> entities)
	{
		Entity[] allBossEntities = _corePool.GetEntities(CoreMatcher.Boss);
		Dictionary<BossType, List<Entity>> bossesGroupedById = BossesGroupedById(allBossEntities);
		ApplyDamageToBossesHealth(_corePool, _blankDefinition, bossesGroupedById);
	}

	private static Dictionary<BossType, List<Entity>> BossesGroupedById(Entity[] entities)
	{
		var groupsById = new Dictionary<BossType, List<Entity>>();

		foreach (var entity in entities)
		{
			var id = entity.boss.id;
			if (!groupsById.ContainsKey(id))
			{
				// A capacity of 10 only presizes the list; a group can grow past it.
				groupsById[id] = new List<Entity>(10);
			}

			groupsById[id].Add(entity);
		}
		return groupsById;
	}

	private static void ApplyDamageToBossesHealth(Pool corePool, BasePieceDefinition blankDefinition, Dictionary<BossType, List<Entity>> bossesGroupedById)
	{
		foreach (var keyValuePair in bossesGroupedById)
		{
			var bossesInGroup = keyValuePair.Value;
			List<Damager> distinctDamagersForGroup = SelectAllDamagersFromBosses(bossesInGroup);
			SynchronizeHealthWithDamage(corePool, blankDefinition, bossesInGroup, distinctDamagersForGroup);
		}
	}

	private static List<Damager> SelectAllDamagersFromBosses(List<Entity> bossEntities)
	{
		// Deduplicates by uid, so a damager with the same uid listed on three cells of one boss
		// counts once, not three times.
		var uids = new HashSet<int>();
		var damagers = new List<Damager>();

		foreach (var e in bossEntities)
		{
			if (e.hasDamaged)
			{
				List<Damager> by = e.damaged.by;
				foreach (var damager in by)
				{
					var uid = damager.uid;
					if (!uids.Contains(uid))
					{
						damagers.Add(damager);
						uids.Add(uid);
					}
				}
			}
		}

		return damagers;
	}

	private static void SynchronizeHealthWithDamage(Pool corePool, BasePieceDefinition blankDefinition, List<Entity> bossEntities, List<Damager> damageDoers)
	{
		var damageToApply = ApplyDamageSystem.DoneByDamagers(damageDoers, false);
		// Taking the lowest member health keeps the group in step. For example, healths 5, 7 and 5
		// with 3 damage become 2 on all three cells.
		var currentHealth = GetLowestHealthOfBossGroup(bossEntities);
		var newHealth = currentHealth - damageToApply;
		UpdateBossesHealth(corePool, blankDefinition, bossEntities, newHealth);
	}

	private static int GetLowestHealthOfBossGroup(List<Entity> bosses)
	{
		var lowest = int.MaxValue;
		foreach (var entity in bosses)
		{
			// Any non-positive health returns 0 at once, so a dead group becomes 0 minus damage.
			// Groups from BossesGroupedById are never empty, so the int.MaxValue start is never
			// returned.
			if (lowest <= 0 || entity.health.value <= 0)
			{
				return 0;
			}

			if (entity.health.value < lowest)
			{
				lowest = entity.health.value;
			}
		}

		return lowest;
	}

	private static void UpdateBossesHealth(Pool corePool, BasePieceDefinition blankDefinition, List<Entity> bosses, int newHealth)
	{
		foreach (var entity in bosses)
		{
			// Every member receives the same value, so the group behaves as a single health bar.
			entity.ReplaceHealth(newHealth);

			if (newHealth <= 0)
			{
				entity.flagDestroy = true;

				//note: this is a trick to force the view removal by re-creating the entity.
				Entity replace = corePool.CreateEntity();
				IntVector2 pos = entity.gridPosition.position;
				// The blank piece takes the dying cell's grid position with empty gem properties,
				// while the original entity remains only flagged for destruction.
				blankDefinition.Apply(replace, 'X', new GemProperties(' ', ' '), pos.x, pos.y);
			}
		}
	}
}
