/*
 * Turns the pool's collected score events into points and a queue of running totals for display.
 * Initialize sets the score to 0 before any event is processed.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using DG.Tweening;

public class UpdateScoreSystem : IInitializeSystem, IReactiveSystem, IEnsureComponents, ISetPool {

	ScoreConfig _scoreConfig;
	Pool _pool;

	public UpdateScoreSystem (ScoreConfig scoreConfig) {
		_scoreConfig = scoreConfig;
	}

	public TriggerOnEvent trigger { get { return CoreMatcher.ScoreEvents.OnEntityAdded (); } }
	public IMatcher ensureComponents { get { return CoreMatcher.ScoreEvents; } }

	public void Initialize () {
		_pool.ReplaceScore (0);
	}
	public void SetPool (Pool pool) {
		_pool = pool;
	}

	public void Execute (List<Entity> entities) {
		// When no cascade statistics exist, a cascade length of 1 is assumed.
		int cascadeLength = 1;
		if (_pool.hasCascadeStatistics) {
			cascadeLength = _pool.cascadeStatistics.cascadeLength;
		}

		var scoreEvents = entities.SingleEntity ();
		int originalScore = _pool.score.value;
		int score = originalScore;

		var scoreQueue = new Queue<int> ();
		foreach (var scoreEvent in scoreEvents.scoreEvents.events) {
			var type = scoreEvent.type;
			if (_scoreConfig.ContainsKey (type)) {
				var value = _scoreConfig [type];
				// Points are cascade length × Base plus units × Unit, then scaled by the
				// multiplier and truncated. For example, with cascade 2, Base 50, no units and
				// multiplier 1.5, the result is 150.
				var eventValue = cascadeLength * value.Base + scoreEvent.numUnits * value.Unit;
				float multiplier = _pool.hasScoreMultiplier ? _pool.scoreMultiplier.multiplier : 1;
				float multipliedEventValue = eventValue * multiplier;
				score += (int)multipliedEventValue;
				// The queue records the running total after each event, not the single increments.
				scoreQueue.Enqueue (score);
			} else {
				// An event type missing from the config is logged and adds no points.
				NLog.Log.Error ("Score event type not found in score config: " + type);
			}
		}
		// The score updates immediately, but the queue reaches the pool only when the Score-phase
		// animation callback runs.
		_pool.ReplaceScore (score);

		_pool.QueueAnimation(new DelayedCallbackAnimation(AnimationPhase.Score, 0, () => {
			_pool.ReplaceScoreQueue (scoreQueue);
		}));
	}
}
