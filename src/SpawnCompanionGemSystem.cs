/*
 * For each square-shaped match in a batch of ShapedMatches, creates one companion gem soul per
 * configured companion type at the match's intersection. With three companions, one square match
 * yields three souls on the same cell. An empty companion list does nothing.
 */
using System.Collections.Generic;
using Entitas;
using Alsanor.Services.ErrorAnalytics;

public class SpawnCompanionGemSystem : ISetPool, IReactiveSystem, IEnsureComponents {
	Pool _pool;
	readonly CompanionType[] _companions;

	public SpawnCompanionGemSystem(CompanionType[] companions) {
		_companions = companions;
	}

	public TriggerOnEvent trigger { get { return CoreMatcher.ShapedMatches.OnEntityAdded(); } }

	/// <summary>
	/// Only entities that still have ShapedMatches when Execute runs are passed in.
	/// </summary>
	public IMatcher ensureComponents { get { return CoreMatcher.ShapedMatches; } }

	public void SetPool(Pool pool) {
		_pool = pool;
	}

	public void Execute(List<Entity> entities) {
		if (_companions.Length == 0) {
			return;
		}

		foreach (var e in entities) {
			foreach (var match in e.shapedMatches.matches) {
				if (match.type == ShapedMatchType.Square) {
					for (int i = 0; i < _companions.Length; i++) {
						var companionType = _companions[i];
						var soul = _pool.CreateEntity();
						soul.AddCompanionGemSoul(match.intersection.position, companionType);
					}
				}
			}
		}
	}
}
