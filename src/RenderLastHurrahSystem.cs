/*
 * Announces the last hurrah of a won level with moves or super gems left: opens the blossom-time
 * popup and holds the phase's animations for AnimationDurations.triggerLastHurrahDelay, then closes
 * the popup so the remaining moves turn into combo gems.
 */
using System.Collections.Generic;
using Entitas;

public class RenderLastHurrahSystem : ISetPool, IReactiveSystem
{
    Pool _pool;

    public TriggerOnEvent trigger { get { return CoreMatcher.LastHurrah.OnEntityAdded(); } }

    public void SetPool(Pool pool)
    {
        _pool = pool;
    }

    public void Execute(List<Entity> entities)
    {
        var popup = UIScreenLoader.Load<LastHurrahPopupController>("Generated/UIScreens/LastHurrahPopup");
        popup.ActivateBlossomTimeWithDelay();

        _pool.QueueAnimation(new DelayedCallbackAnimation(AnimationPhase.LastHurrah,
            AnimationDurations.instance.triggerLastHurrahDelay, () => popup.CloseScreen()));
    }
}
