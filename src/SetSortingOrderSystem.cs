/*
 * Sets each piece view's sorting order on the "Piece" layer from its row whenever the piece gets a
 * grid position and a view controller. Bring-down pieces on row 0 that no bandit occupies also
 * move to the "Bringdown" sorting layer.
 */
using Entitas;
using System.Collections.Generic;

public class SetSortingOrderSystem : IReactiveSystem
{
    public TriggerOnEvent trigger { get { return Matcher.AllOf(CoreMatcher.GridPosition, CoreMatcher.PieceViewController).OnEntityAdded(); } }

    public void Execute(List<Entity> entities)
    {
        foreach (var e in entities)
        {
            var viewController = e.pieceViewController.viewController;
            if (viewController != null)
            {
                viewController.SetSortingOrderForSpecificLayer(e.gridPosition.position.y, "Piece");
            }

            if (viewController != null && e.isBringDown && e.gridPosition.position.y == 0 && !e.isOccupiedByBandit)
            {
                // The view's GameObject must carry a MeshRenderer here, or the next line throws.
                var meshRenderer = viewController.gameObject.GetComponent<UnityEngine.MeshRenderer>();
                meshRenderer.sortingLayerName = "Bringdown";
            }
        }
    }
}
