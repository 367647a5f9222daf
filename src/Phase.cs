/*
 * A feature tied to one State value. Its systems run only while the pool is in that state and not
 * animating. After such a run, if the board is not resolving and the supplied condition holds, the
 * pool moves on to the next enum value. SetPool must be called before Execute.
 */
using System;
using Entitas;

public class Phase : SagaFeature, ISetPool
{

    #region Properties

    Pool _pool;

    readonly State _state;
    readonly Func<Pool, bool> _nextStateCondition;

    #endregion


    #region Construction

    public Phase(State state, Func<Pool, bool> nextStateCondition) : base (state.ToString())
    {

        _state = state;
        _nextStateCondition = nextStateCondition;
    }

    #endregion


    #region Public

    public State state { get { return _state; } }

    public void SetPool(Pool pool)
    {

        _pool = pool;
    }

    public override void Execute ()
    {
        
        // Nothing runs while the pool is animating, even in the matching state.
        bool isStateStart = (_pool.state.value == _state) && !_pool.isAnimating;

        if (isStateStart) {

            base.Execute ();

            // Checked after the systems ran, so the condition sees their effects.
            bool isStateEnd = !_pool.isResolveGameBoard && _nextStateCondition (_pool);

            if (isStateEnd) {
                _pool.ReplaceState(GetNextState (_state));
            }
        }
    }

    public State GetNextState(State state)
    {
        // Uses the runtime enum type of the argument to list every declared value in order.
        var states = (State[]) Enum.GetValues (state.GetType ());
        int nextIndex = Array.IndexOf(states, state) + 1;

        // Wraps to index 1, not 0; for example, with values A, B, C, the state after C is B.
        return nextIndex < states.Length ? states[nextIndex] : states [1];
    }
    #endregion
}
