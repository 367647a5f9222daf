/*
 * Plays host jump animations when a viewed entity's HostState changes. Removing HostState plays
 * JumpOff, Occupied plays JumpOn and SwappedStillOccupied plays JumpSwap. Views that do not
 * implement IHostControllerOLD, and any other state, are ignored.
 */
using System.Collections.Generic;
using Entitas;

public class AnimateOccupiedHostSystem : IReactiveSystem, IEnsureComponents
{
    /// <summary>
    /// Triggers on both add and remove, so losing HostState still reaches Execute; the ensure
    /// matcher requires the view to be present.
    /// </summary>
    public TriggerOnEvent trigger { get { return Matcher.AllOf(CoreMatcher.HostState, CoreMatcher.PieceViewController).OnEntityAddedOrRemoved(); } }

    public IMatcher ensureComponents { get { return CoreMatcher.PieceViewController; } }

    public void Execute(List<Entity> entities)
    {
        foreach (var entity in entities)
        {
            var hostViewController = entity.pieceViewController.viewController as IHostControllerOLD;

            if (hostViewController != null)
            {
                if (!entity.hasHostState)
                {
                    hostViewController.JumpOff();
                }
                else if (entity.hostState.value == HostState.Occupied)
                {
                    hostViewController.JumpOn();
                }
                else if (entity.hostState.value == HostState.SwappedStillOccupied)
                {
                    hostViewController.JumpSwap();
                }
            }
        }
    }
}
