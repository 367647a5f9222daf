/*
 * At initialization, copies the preferred positions given to the constructor into a queue and
 * stores it as the pool's companion gem spawn positions; a null array becomes an empty queue.
 */
using Entitas;
using System.Collections.Generic;

public class InitCompanionGemPreferredSpawnPositionsSystem : ISetPool, IInitializeSystem {
	Pool _pool;
	readonly IntVector2[] _preferredPositions;

	public InitCompanionGemPreferredSpawnPositionsSystem(IntVector2[] preferredPositions) {
		_preferredPositions = preferredPositions ?? new IntVector2[0];
	}

	public void SetPool(Pool pool) {
		_pool = pool;
	}

	public void Initialize() {
		InitComponent();
	}

	void InitComponent() {
		_pool.SetCompanionGemSpawnPositions(new Queue<IntVector2>(_preferredPositions));
	}
}
