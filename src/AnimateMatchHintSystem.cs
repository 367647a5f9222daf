/*
 * Plays a directional hint animation on each piece that has just received a match hint, as long as
 * it still has a view controller when executed.
 */
using Entitas;
using System.Collections.Generic;

public class AnimateMatchHintSystem : IReactiveSystem, IEnsureComponents
{
    public TriggerOnEvent trigger { get { return Matcher.AllOf(CoreMatcher.PieceViewController, CoreMatcher.HintingMatch).OnEntityAdded(); } }

    public IMatcher ensureComponents { get { return CoreMatcher.PieceViewController; } }

    public void Execute(List<Entity> entities)
    {
        foreach (var entity in entities)
        {
            IntVector2 dir = entity.hintingMatch.direction;

            // X is tested before y, so a direction of (1,1) plays Right, and (0,0) plays no hint
            // at all.
            if (dir.x == 1)
            {
                entity.pieceViewController.viewController.Hint("Right");
            }
            else if (dir.x == -1)
            {
                entity.pieceViewController.viewController.Hint("Left");
            }
            else if (dir.y == 1)
            {
                entity.pieceViewController.viewController.Hint("Up");
            }
            else if (dir.y == -1)
            {
                entity.pieceViewController.viewController.Hint("Down");
            }
        }
    }
}
