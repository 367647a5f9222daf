/*
 * Shows a hint for a possible move once the match hint countdown timer has run out. When moves
 * exist and none is mandatory, it clears old highlights, marks both pieces of one randomly chosen
 * move with HintingMatch, and removes the countdown timer and flag so StartMatchHintTimerSystem
 * starts a new countdown. With no moves and no mandatory move it only clears highlights and the
 * timer; with a mandatory move it leaves everything in place.
 */
using System.Collections.Generic;
using System.Linq;
using Entitas;

public class ShowMatchHintSystem : ISetPool, IReactiveSystem, IEnsureComponents
{
    Pool _pool;

    public TriggerOnEvent trigger { get { return CoreMatcher.Timer.OnEntityAdded(); } }

    public IMatcher ensureComponents { get { return CoreMatcher.MatchHintCountdown; } }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        var hintTimerEntity = entities.SingleEntity();
        if (hintTimerEntity.timer.time > 0f)
        {
            return;
        }

        // True when at least one possible move is recorded.
        var hasMoreThanOneMoves = _pool.hasPossibleMoves && _pool.possibleMoves.moves.Length > 0;
        var shouldPerformMatchHint = hasMoreThanOneMoves && !_pool.hasMandatoryMove;

        if (shouldPerformMatchHint)
        {
            RemoveMatchHighlightsFromOthers();
            AddMatchHighlight();
            RemoveHintCountdownTimer();
        }
        else if (!_pool.hasMandatoryMove)
        {
            RemoveMatchHighlightsFromOthers();
            RemoveHintCountdownTimer();
        }
    }

    void RemoveMatchHighlightsFromOthers()
    {
        var pieces = _pool.GetEntities(CoreMatcher.HintingMatch);
        foreach (var piece in pieces)
        {
            piece.RemoveHintingMatch();
        }
    }

    void AddMatchHighlight()
    {
        var possibleMoves = _pool.possibleMoves.moves;
        var moveToHighlight = GetMoveToHighlight(possibleMoves);

        var entities = _pool.GetEntities(CoreMatcher.GridPosition);
        var options = GridFillOption.IgnoreDestroyed | GridFillOption.IgnoreBaseCellModifier;
        var grid = Grid.CreateGridForActiveArea(entities, _pool.level.instance, _pool.activeArea, options);

        // Hinted pieces are the topmost swappable, not swap-disabled entity at each cell of the
        // active-area grid.
        var topGrid = grid.GetTopGrid(Matcher.AllOf(CoreMatcher.Swappable).NoneOf(CoreMatcher.SwappableDisabled));

        var fromPosition = topGrid.grid.GlobalToLocal(moveToHighlight.from);
        var toPosition = topGrid.grid.GlobalToLocal(moveToHighlight.to);

        // Positions outside the grid give no value and empty cells give null; either way no hint
        // is added.
        if (fromPosition.HasValue && toPosition.HasValue)
        {
            var fromPiece = topGrid[fromPosition.Value];
            var toPiece = topGrid[toPosition.Value];
            if (fromPiece != null && toPiece != null)
            {
                // Each piece stores the offset towards its partner: a move from (2,4) to (3,4)
                // gives (1,0) and (-1,0).
                fromPiece.AddHintingMatch(moveToHighlight.to - moveToHighlight.from);
                toPiece.AddHintingMatch(moveToHighlight.from - moveToHighlight.to);
            }
        }
    }

    static PossibleMove GetMoveToHighlight(PossibleMove[] possibleMoves)
    {
        var randomIndex = GameRandom.view.RandomInt(0, possibleMoves.Length);
        var moveToHighlight = possibleMoves[randomIndex];
        return moveToHighlight;
    }

    void RemoveHintCountdownTimer()
    {
        if (_pool.hasMatchHintCountdown)
        {
            _pool.matchHintCountdownEntity.RemoveTimer();
            _pool.hasMatchHintCountdown = false;
        }
    }
}
