/*
 * Plays the boss's child-spawn animation when an entity with both a view controller and
 * SpawnedByBoss appears. Execute ignores the triggering entities and uses the single boss that has
 * a view controller: it passes that boss's current and initial health to
 * BossController.SpawnChild, then queues a delay in the Despawn phase whose length depends on the
 * boss type.
 */
using Entitas;

public class AnimateBossChildSpawnSystem : Entitas.ISetPool, Entitas.IReactiveSystem, Entitas.IReactiveExecuteSystem
{
	Entitas.Pool _pool;

	#region Trigger
	public Entitas.TriggerOnEvent trigger {
		get {
			return Matcher.AllOf(CoreMatcher.PieceViewController, CoreMatcher.SpawnedByBoss)
		.OnEntityAdded();
		}
	}
	#endregion
	#region ISetPool
	public void SetPool(Entitas.Pool pool) {
		_pool = pool;
	}
	#endregion
	#region IReactiveExecuteSystem
	public void Execute(System.Collections.Generic.List<Entitas.Entity> entities) {
		var entity = _pool.GetEntities(Matcher.AllOf(CoreMatcher.Boss, CoreMatcher.PieceViewController)).SingleEntity();
		var piece = entity.pieceViewController;
		BossController controller = (BossController) piece.viewController;

		var health = entity.health.value;
		var initialHealth = entity.initialHealth.value;
		controller.SpawnChild(health, initialHealth);
		// The callback is empty, so the per-type duration is the only thing that differs between
		// bosses here.
		var animation = new DelayedCallbackAnimation(AnimationPhase.Despawn, BossSpawnChildTime((BossType) entity.id.value), new DG.Tweening.TweenCallback(()=>{}));
		_pool.QueueAnimation(animation);
	}
	#endregion

	/// <summary>
	/// Boss2 and Boss3 have their own times; any other type, Boss1 included, falls to the Boss1
	/// time.
	/// </summary>
	private static float BossSpawnChildTime(BossType type) {
		switch (type) {
		case BossType.Boss2:
			return AnimationDurations.instance.boss2SpawnChildTime;
		case BossType.Boss3:
			return AnimationDurations.instance.boss3SpawnChildTime;
		default:
			return AnimationDurations.instance.boss1SpawnChildTime;
		}
	}

}
