/*
 * Creates one Idle companion entity per session companion, then recomputes every companion's mood
 * when moves, resurrection, game over or the dialog line change. A dialog line's emotion wins over
 * everything else. Otherwise a won game gives Party, no moves left gives Sad, and few moves left
 * gives Scared, with a lower threshold after resurrection.
 */
using Entitas;
using System.Collections.Generic;

public class SetCompanionStateSystem : ISetPool, IInitializeSystem, IMultiReactiveSystem {
	Pool _corePool;
	GameSessionComponent _gameSession;

	public SetCompanionStateSystem(GameSessionComponent gameSession) {
		_gameSession = gameSession;
	}

	public TriggerOnEvent[] triggers {
		get {
			return new TriggerOnEvent[] {
				CoreMatcher.MovesCount.OnEntityAdded(),
				CoreMatcher.Resurrected.OnEntityAdded(),
				CoreMatcher.GameOver.OnEntityAdded(),
				CoreMatcher.CompanionDialogLine.OnEntityAddedOrRemoved()
			};
		}
	}

	public void SetPool(Pool pool) {
		_corePool = pool;
	}

	public void Initialize() {
		foreach (var companion in _gameSession.companions) {
			var e = _corePool.CreateEntity();
			e.AddCompanion(companion);
			e.AddCompanionState(CompanionState.Idle);
		}

		// Applies the first state right away instead of waiting for the first trigger.
		SetState();
	}

	public void Execute(List<Entity> entities) {
		SetState();
	}

	void SetState() {
		Entity[] companions = _corePool.GetEntities(CoreMatcher.CompanionState);
		CompanionDialogLine currentLine = !_corePool.hasCompanionDialogLine ? null : _corePool.companionDialogLine.line;

		foreach (var companion in companions) {
			var companionState = CompanionState.Idle;
			if (currentLine != null) {
				companionState = currentLine.emotion;
			} else if (_corePool.hasGameOver && _corePool.gameOver.outcome == Outcome.Won) {
				companionState = CompanionState.Party;
			} else if (_corePool.HasNoMovesLeft()) {
				companionState = CompanionState.Sad;
			} else if (_corePool.isResurrected) {
				// With the current values, after resurrection only 1 move or fewer is scary: 2
				// moves left stays Idle here but would be Scared before resurrection, where the
				// threshold is 3.
				if (_corePool.MovesLeft() <= CompanionBehaviorConstants.ScaredThresholdAfterResurrection) {
					companionState = CompanionState.Scared;
				} else {
					companionState = CompanionState.Idle;
				}
			} else if (_corePool.MovesLeft() <= CompanionBehaviorConstants.ScaredThreshold) {
				companionState = CompanionState.Scared;
			} else {
				companionState = CompanionState.Idle;
			}

			// Replacing only on change avoids replace events for companions already in the
			// computed state.
			if (companion.companionState.state != companionState) {
				companion.ReplaceCompanionState(companionState);
			}
		}
	}
}
