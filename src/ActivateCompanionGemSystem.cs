/*
 * Turns damaged companion gems on the grid into active companions. Unless the game is over, each
 * one is flagged activated, its companion type's tally in the pool rises by one and a matched
 * sound effect is added. After game over, the damage changes nothing here.
 */
using Entitas;

public class ActivateCompanionGemSystem : ISetPool, IReactiveSystem, IEnsureComponents {

    Pool _pool;

    public TriggerOnEvent trigger { get { return CoreMatcher.Damaged.OnEntityAdded(); } }
    public IMatcher ensureComponents { get { return Matcher.AllOf(CoreMatcher.CompanionGem, CoreMatcher.GridPosition); } }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(System.Collections.Generic.List<Entity> entities)
    {
        if (!_pool.hasGameOver)
        {
            foreach (var entity in entities)
            {
                entity.isActivated = true;
                _pool.AddActiveCompanionGem(entity.companionGem.companionType);
                Pools.meta.AddSoundEffect(SoundEffectName.CompanionGemMatched);
            }
        }
    }

}
