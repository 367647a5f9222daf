/*
 * When a game-over entity appears with a won outcome, this system raises the pool's score by a
 * fixed percentage and records the bonus. The constructor turns one fraction into two values: for
 * scoreBonus 0.25, the shown bonus is 25 and the multiplier is 1.25.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class CalculateScoreBonusSystem : IReactiveSystem, ISetPool {

	Pool _corePool;
	int _bonusValue;
	float _scoreMultiplier;

	public CalculateScoreBonusSystem (float scoreBonus) {
		_bonusValue = Mathf.RoundToInt (scoreBonus * 100);
		_scoreMultiplier = 1f + scoreBonus;
	}

	public TriggerOnEvent trigger { get { return CoreMatcher.GameOver.OnEntityAdded (); } }

	public void SetPool (Pool corePool) {
		_corePool = corePool;
	}

	public void Execute (List<Entity> entities) {

		var gameOver = entities.SingleEntity ().gameOver;
		// A multiplier of exactly 1 means a zero bonus, so the score is left untouched. For
		// example, 1000 becomes 1250 and the bonus delta is 250.
		if (gameOver.outcome == Outcome.Won && _scoreMultiplier != 1f) {

			// get score without bonus
			var originalScore = _corePool.score.value;

			// add new bonus score
			var newScore = Mathf.RoundToInt (originalScore * _scoreMultiplier);
			_corePool.ReplaceScoreBonus (_bonusValue, newScore - originalScore);
			_corePool.ReplaceScore (newScore);
			// The queue holds only the final total, so the shown score moves straight to the
			// bonused value.
			var scoreQueue = new Queue<int> ();
			scoreQueue.Enqueue (newScore);
			_corePool.ReplaceScoreQueue (scoreQueue);
		}
	}
}
