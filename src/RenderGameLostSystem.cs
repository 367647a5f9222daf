/*
 * Shows that the level was lost when the game ends with any outcome but Outcome.Won, except a quit
 * before the first move, which is no attempt: plays the lost jingle and shows the core game's
 * lost message until QuitCoreGameSystem leaves the level.
 */
using System.Collections.Generic;
using Entitas;

public class RenderGameLostSystem : ISetPool, IReactiveSystem
{
    Pool _pool;

    public TriggerOnEvent trigger { get { return CoreMatcher.GameOver.OnEntityAdded(); } }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        var outcome = _pool.gameOver.outcome;
        if (outcome == Outcome.Won || outcome == Outcome.QuitBeforeFirstMove)
        {
            return;
        }

        Pools.meta.AddSoundEffect(SoundEffectName.LevelLost);
        var message = (CoreGameActionMessageController)UIScreenLoader.Load("Generated/UIScreens/CoreGameSlowActionMessageText");
        message.SetMessage(Localization.coreResultlostTitle + "\n" + Localization.coreResultlostSubtitle);
    }
}
