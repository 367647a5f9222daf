/*
 * Feeds stored moves back into the pool one at a time.
 */
using Entitas;
using System.Collections.Generic;
using System.Linq;

[Meta, Entitas.CodeGenerator.SingleEntity]
public class ReplayInputComponent : IComponent {
	public List<IntVector2> fromInputs;
	public List<IntVector2> toInputs;
	public int totalInputs;
}

/// <summary>
/// Each time an Animating component is removed, the next from/to pair is set as the pool's input.
/// This happens only when the meta pool holds a ReplayInput, no input is already pending, both
/// lists have entries and the game is not over.
/// </summary>
public class ReplayInputSystem : IReactiveSystem, ISetPool {

	Pool _pool;
	readonly List<IntVector2> _fromInputs;
	readonly List<IntVector2> _toInputs;

	public ReplayInputSystem (List<IntVector2> fromInputs, List<IntVector2> toInputs) {
		_fromInputs = fromInputs;
		_toInputs = toInputs;
	}

	public TriggerOnEvent trigger { get { return CoreMatcher.Animating.OnEntityRemoved (); } }

	public void SetPool (Pool pool) {
		_pool = pool;
	}

	public void Execute (List<Entity> entities) {
		bool didUpdate = true;
		didUpdate = Pools.meta.hasReplayInput;
		if (didUpdate && !_pool.hasInput && !_fromInputs.IsNullOrEmptyEnumerable () && !_toInputs.IsNullOrEmptyEnumerable () && !_pool.hasGameOver) {
			// The pairs are taken from index 0 of the constructor's lists, so those caller-owned
			// lists shrink as the replay goes on.
			var from = _fromInputs.RemoveAndGetAt (0);
			var to = _toInputs.RemoveAndGetAt (0);
			_pool.SetInput (from, to);
		}
	}
}
