/*
 * When the last hurrah starts, replaces one random gem in the active area with a combo super gem
 * for each move left, stopping when either moves or gems run out. The chosen gem is flagged for
 * destruction with a custom despawn. A new entity holding that gem as its replaced piece then
 * receives the combo definition at the gem's position.
 */
using Entitas;
using System.Collections.Generic;
using System.Linq;
using FabulousMatch;
using FabulousMatch.EntitasCode;

/// <summary>
/// When the last hurrah is active, we want to spawn supergems on the area for each move left
/// </summary>
public class SpawnCombogemsForMovesLeftSystem : ISetPool, IReactiveSystem
{
    Pool _pool;
   
    readonly ComboSupergemDefinition comboSupergemDefinition = new ComboSupergemDefinition();

    public TriggerOnEvent trigger
    {
        get { return CoreMatcher.LastHurrah.OnEntityAdded(); }
    }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        int movesLeft = _pool.MovesLeft();

        var gemsToReplaceOrDestroy = _pool.GetEntities(Matcher.AllOf(CoreMatcher.GridPosition, CoreMatcher.Gem)).InActiveArea(_pool.activeArea).ToList();

        //enough spawned to match the remaining moves.
        while (movesLeft > 0 && gemsToReplaceOrDestroy.Count > 0)
        {
            movesLeft--;

            var randomIndex = GameRandom.core.RandomInt(0, gemsToReplaceOrDestroy.Count);
            // Removing the picked gem from the list keeps it from being chosen twice, so 5 moves
            // left with 3 gems give 3 combo gems.
            var gem = gemsToReplaceOrDestroy.RemoveAndGetAt(randomIndex);
            var gemPos = gem.gridPosition.position;

            gem.flagDestroy = true;
            gem.HasCustomDespawnAnimation(true);

            var replacedPiece = _pool.CreateEntity();
            replacedPiece.AddReplacedPiece(gem);

            GemProperties prop = new GemProperties(' ', ' ');
            comboSupergemDefinition.Apply(replacedPiece, '=', prop, gemPos.x, gemPos.y);
        }
    }
}
