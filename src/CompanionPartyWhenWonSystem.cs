/*
 * Reacts when a GameOver component is added and, only when the outcome is a win, leaves a
 * breadcrumb and queues the companion party animation on the core pool.
 */
using Entitas;
using Alsanor.Services.ErrorAnalytics;

public class CompanionPartyWhenWonSystem : ISetPool, IReactiveSystem {
	Pool _corePool;

	public CompanionPartyWhenWonSystem() {
	}

	public TriggerOnEvent trigger { get { return CoreMatcher.GameOver.OnEntityAdded(); } }

	public void SetPool(Pool pool) {
		_corePool = pool;
	}

	public void Execute(System.Collections.Generic.List<Entity> entities) {
		var gameOverEntity = entities.SingleEntity();
		if (gameOverEntity.gameOver.outcome != Outcome.Won) {
			return;
		}
		ErrorAnalytics.AddBreadcrumb("Companions partying");
		_corePool.QueueAnimation(new CompanionPartyAnimation(_corePool));
	}
}
