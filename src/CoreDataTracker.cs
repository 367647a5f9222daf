/*
 * Collects per-round gameplay statistics by counting entities as they enter core-pool groups, then
 * writes the totals into a result dictionary. Setup subscribes five handlers and caches four
 * groups. TearDown removes the same subscriptions, so the two calls must alternate. The handlers
 * only increment fields or append to the possible-move list. PopulateWithResult reads those fields
 * plus the live group contents at the moment it is called. Setup does not reset the counters, so
 * they keep growing if one instance is set up again.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Alsanor.Tracking;

public class CoreDataTracker : IPoolDataTrackerChangeHandler
{
    private int _reshuffleIterations;
    /// <summary>
    /// Holds one entry per swap entity added: how many possible moves the pool listed at that
    /// moment. AddPossibleMoves summarises it.
    /// </summary>
    private List<int> _possibleMoves = new List<int>();
    private int _singleMoves;
    private int _lineRemoverCreated;
    private int _colorRemoverCreated;
    private int _bombsCreated;
    private int _companionGemsCreated;
    private int _colorRemoverFired;
    private int _postMoves;
    private int _cascades;
    private int _squareMatches;

    private Pool _corePool;

    private Group _swapGroup;
    private Group _damageNextRoundGroup;
    private Group _collectables;
    private Group _boss;

    private IPoolDataTrackerChangeHandler _changeHandler;

    public Pool corePool { get { return _corePool; } }

    public void Setup(Pool corePool, Pool metaPool, ITracker tracker, IPoolDataTrackerChangeHandler changeHandler = null)
    {
        // A non-null handler means subscriptions from an earlier Setup are still live, and
        // subscribing again would double every count.
        if (_changeHandler != null)
            throw new Exception("'Setup()' was called before while 'TearDown()' was never called");

        _corePool = corePool;

        // Without an injected handler, the tracker subscribes through its own
        // RegisterForEntityAdded and Unregister.
        _changeHandler = changeHandler ?? this;
        _changeHandler.RegisterForEntityAdded(_corePool, Matcher.AllOf(CoreMatcher.ColorRemover, CoreMatcher.Damaged), OnColorRemoverDamaged);
        _changeHandler.RegisterForEntityAdded(_corePool, Matcher.AllOf(CoreMatcher.CreatedByMatch, CoreMatcher.SuperGem), OnSuperGemCreatedByMatch);
        _changeHandler.RegisterForEntityAdded(_corePool, CoreMatcher.ShapedMatches, OnShapedMatchesAdded);
        _changeHandler.RegisterForEntityAdded(_corePool, CoreMatcher.CompanionGem, OnCompanionGemAdded);
        _changeHandler.RegisterForEntityAdded(_corePool, CoreMatcher.Swap, OnPossibleMovesAdded);



        // OnShapedMatchesAdded and AddBlockerLayersWithItem read these cached groups later.
        _swapGroup = _corePool.GetGroup(CoreMatcher.Swap);
        _damageNextRoundGroup = _corePool.GetGroup(CoreMatcher.DamagedInNextRound);
        _collectables = _corePool.GetGroup(Matcher.AllOf(CoreMatcher.Collectable, CoreMatcher.Health).AnyOf(CoreMatcher.Blocker, CoreMatcher.ItemLover));
        _boss = _corePool.GetGroup(Matcher.AllOf(CoreMatcher.Boss, CoreMatcher.Health));
    }

    public void TearDown()
    {
        // Each matcher here must equal the one used in Setup so GetGroup returns the group that
        // holds the subscription. Calling TearDown before Setup throws, because _changeHandler is
        // null.
        _changeHandler.Unregister(_corePool, Matcher.AllOf(CoreMatcher.ColorRemover, CoreMatcher.Damaged), OnColorRemoverDamaged);
        _changeHandler.Unregister(_corePool, Matcher.AllOf(CoreMatcher.CreatedByMatch, CoreMatcher.SuperGem), OnSuperGemCreatedByMatch);
        _changeHandler.Unregister(_corePool, CoreMatcher.ShapedMatches, OnShapedMatchesAdded);
        _changeHandler.Unregister(_corePool, CoreMatcher.CompanionGem, OnCompanionGemAdded);
        _changeHandler.Unregister(_corePool, CoreMatcher.Swap, OnPossibleMovesAdded);



        // Clearing the handler lets Setup be called again.
        _changeHandler = null;
    }

    public void RegisterForEntityAdded(Pool pool, IMatcher matcher, Group.GroupChanged changeHandler)
    {
        pool.GetGroup(matcher).OnEntityAdded += changeHandler;
    }

    public void Unregister(Pool pool, IMatcher matcher, Group.GroupChanged changeHandler)
    {
        pool.GetGroup(matcher).OnEntityAdded -= changeHandler;
    }

    private void OnSuperGemCreatedByMatch(Group group, Entity entity, int index, IComponent component)
    {
        // Both 'h' and 'v' count as line removers, and any other symbol is ignored.
        switch (entity.definitionSymbol.symbol)
        {
            case 'h':
            case 'v':
                _lineRemoverCreated++;
                break;
            case 'c':
                _colorRemoverCreated++;
                break;
            case 'b':
                _bombsCreated++;
                break;
        }
    }

    private void OnPossibleMovesAdded(Group group, Entity entity, int index, IComponent component)
    {
        // Reads the pool's possibleMoves component as it stands when the swap is added. For
        // example, swaps that see 5, 2 and 8 moves store [5, 2, 8].
        var possibleMoves = _corePool.possibleMoves;
        _possibleMoves.Add(possibleMoves.moves.Length);
    }

    private void OnShapedMatchesAdded(Group group, Entity entity, int index, IComponent component)
    {        
        // If a swap entity is present, this match comes from the player's swap rather than from a
        // follow-up match.
        var createSwapComponent = _swapGroup.count != 0;

        // Counts swaps made when only one move was available.
        if (createSwapComponent && _corePool.possibleMoves.moves.Length == 1)
        {
            _singleMoves++;
        }

        // A cascade is a match with no swap, no damage queued for the next round, and no last
        // hurrah in progress.
        if (!createSwapComponent && _damageNextRoundGroup.count == 0 && !_corePool.hasLastHurrah )
        {
            _cascades++;
        }

        // Square shapes made during the last hurrah are not counted.
        if (!_corePool.hasLastHurrah)
        {
           var squareMatches = entity.shapedMatches.matches;
        
            foreach (var shapedMatch in squareMatches)
            {
                if (shapedMatch.type == ShapedMatchType.Square)
                {
                    _squareMatches++;
                }
            }
         }
    }
    private void OnCompanionGemAdded(Group group, Entity entity, int index, IComponent component)
    {
        _companionGemsCreated++;
    }

    private void OnColorRemoverDamaged(Group group, Entity entity, int index, IComponent component)
    {
        _colorRemoverFired++;
    }

    public void TrackShuffle()
    {
        _reshuffleIterations++;
    }

    public void TrackPostMoves()
    {
        _postMoves++;
    }

    public void PopulateWithResult(Dictionary<string, object> result, Outcome outcome)
    {
        // Every counter is written even when it is zero, unlike the possible-move and blocker keys
        // added below, which may be absent.
        result["rsh"] = _reshuffleIterations;
        result["smoves"] = _singleMoves;
        result["lbrc"] = _lineRemoverCreated;
        result["bomc"] = _bombsCreated;
        result["colrc"] = _colorRemoverCreated;
        result["cgc"] = _companionGemsCreated;
        result["colrf"] = _colorRemoverFired;
        result["pmov"] = _postMoves;
        result["cct"] = _cascades;
        result["sqm"] = _squareMatches;


        AddPossibleMoves(result);

        // The blocker sum is reported only for rounds that were not won.
        if (outcome != Outcome.Won)
        {
            AddBlockerLayersWithItem(result);
        }

        if (outcome == Outcome.QuitAfterFirstMove)
        {
            // The cast throws InvalidCastException if the round tracker returns another data type.
            // The increment changes that shared round data, not the result dictionary.
            var roundData = (RoundPersistentData)Tracking.roundTracker.GetRoundData();
            roundData.lostRoundsInTotal += 1;
        }
    }

    private void AddPossibleMoves(Dictionary<string, object> data)
    {
        // If no swaps were recorded, none of the three keys is written.
        if (_possibleMoves.Count > 0)
        {
            float averageMoves = 0;
            int minMoves = Int32.MaxValue;
            int maxMoves = 0;
            foreach (var possibleMove in _possibleMoves)
            {
                averageMoves += possibleMove;
                if (possibleMove < minMoves) minMoves = possibleMove;
                if (possibleMove > maxMoves) maxMoves = possibleMove;
            }

            // The sum is kept as a float so the division is not truncated. For [5, 2, 8]: 15 / 3 =
            // 5.0, min 2, max 8.
            averageMoves = averageMoves / _possibleMoves.Count;

            data["pmav"] = averageMoves;
            data["pmmin"] = minMoves;
            data["pmmax"] = maxMoves;
        }
    }

    private void AddBlockerLayersWithItem(Dictionary<string, object> data)
    {
        // With no matching collectables, "blit" is left out entirely, even if a boss exists.
        if (_collectables.count > 0)
        {
            var sum = 0;
            var colletableEntities = _collectables.GetEntities();
            foreach (var entity in colletableEntities)
            {
                sum += entity.health.value;
            }

            if (_boss.count > 0)
            {
                // Only the first boss entity's health is added.
                sum += _boss.GetEntities()[0].health.value;
            }

            data["blit"] = sum;
        }
    }
}
