/*
 * Turns the pool's shaped matches into score events.
 */
using Entitas;
using System.Collections.Generic;

public class ScoreRegularMatchesSystem : IReactiveSystem, ISetPool {
	Pool _pool;

	public TriggerOnEvent trigger { get { return CoreMatcher.ShapedMatches.OnEntityAdded (); } }
	public void SetPool (Pool pool) {
		_pool = pool;
	}

	/// <summary>
	/// Reads every match in the pool's shapedMatches component instead of the triggering entities,
	/// so the whole current match set is scored on each trigger.
	/// </summary>
	public void Execute (List<Entity> entities) {
		var shapedMatches = _pool.shapedMatches.matches;
		foreach (var shapedMatch in shapedMatches) {
			var scoreEvent = ScoreEventForMatch (shapedMatch);
			if (scoreEvent != null) {
				_pool.AddScoreEvent (scoreEvent);
			}
		}
	}

	/// <summary>
	/// Regular maps to Match3, and four in a row to Match4. Five in a row and every L, T or plus
	/// shape map to Match5. Any other match type gives null, and no event is added.
	/// </summary>
	static ScoreEvent ScoreEventForMatch (ShapedMatch match) {
		ScoreEvent scoreEvent = null;
		switch (match.type) {
		case ShapedMatchType.Regular:
			scoreEvent = new ScoreEvent (ScoreEventType.Match3, 0);
			break;
		case ShapedMatchType.FourHorizontal:
		case ShapedMatchType.FourVertical:
			scoreEvent = new ScoreEvent (ScoreEventType.Match4, 0);
			break;
		case ShapedMatchType.FiveHorizontal:
		case ShapedMatchType.FiveVertical:
		case ShapedMatchType.L:
		case ShapedMatchType.BigL:
		case ShapedMatchType.T:
		case ShapedMatchType.BigT:
		case ShapedMatchType.Plus:
		case ShapedMatchType.BigPlus:
			scoreEvent = new ScoreEvent (ScoreEventType.Match5, 0);
			break;
		}

		return scoreEvent;
	}
}
