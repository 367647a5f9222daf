/*
 * When EmphasizePossibleMoves is added, gathers the grid cells involved in the current possible
 * moves and stores them as the single EmphasizePositions component. If a mandatory move is set,
 * only moves equal to it in either direction contribute. Cells holding Plain or Blank pieces are
 * added whenever any possible moves exist.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;

public class EmphasizePositionsSystem : ISetPool, IReactiveSystem, IReactiveExecuteSystem
{

    #region IReactiveExecuteSystem implementation

    Pool _pool;
    Group _excludedPieces;

    #endregion


    #region IReactiveSystem implementation

    public TriggerOnEvent trigger { get { return CoreMatcher.EmphasizePossibleMoves.OnEntityAdded (); } }

    #endregion


    #region ISetPool implementation

    public void SetPool (Pool pool)
    {
        _pool = pool;
        // Positioned entities that are Plain or Blank; their cells join the emphasized set.
        _excludedPieces = _pool.GetGroup (Matcher.AllOf (CoreMatcher.GridPosition).AnyOf (CoreMatcher.Plain, CoreMatcher.Blank));
    }

    #endregion



    public void Execute (List<Entity> entities)
    {

        // Without PossibleMoves nothing is written, so an earlier EmphasizePositions stays as it
        // was.
        if (_pool.hasPossibleMoves) {

            var moves = _pool.possibleMoves.moves;
            // A set, so a cell shared by several moves is stored only once.
            var positions = new HashSet<IntVector2> ();

            foreach (var move in moves) {

                var shouldBeEmphasized = ShouldBeEmpasized (move);
                if (!shouldBeEmphasized) {
                    continue;
                }

                Add (positions, move.from);
                Add (positions, move.to);

                // Cells of the matched pieces are emphasized too, not just the two swapped cells.
                foreach (var entity in move.matchedEntities) {
                    positions.Add (entity.gridPosition.position);
                }
                    
            }

            foreach (var entity in _excludedPieces.GetEntities ()) {
                positions.Add (entity.gridPosition.position);
            }

            // Replace adds or overwrites the component; array order follows set enumeration, not
            // move order.
            _pool.ReplaceEmphasizePositions (positions.ToArray ());
        }
    }

    bool ShouldBeEmpasized(PossibleMove move)
    {
        if (_pool.hasMandatoryMove) {
            // Direction is ignored: a mandatory move from (1,2) to (1,3) also accepts a possible
            // move from (1,3) to (1,2).
            return (_pool.mandatoryMove.move.from == move.from && _pool.mandatoryMove.move.to == move.to) || (_pool.mandatoryMove.move.from == move.to && _pool.mandatoryMove.move.to == move.from);
        } else {
            return true;
        }
    }

    /// <summary>
    /// Plain wrapper around HashSet.Add, so duplicates are dropped.
    /// </summary>
    void Add (HashSet<IntVector2> positions, IntVector2 position)
    {
        positions.Add (position);
    }
}
