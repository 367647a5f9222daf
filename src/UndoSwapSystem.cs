/*
 * When an entity gains UndoSwap, its grid position is set to the undo swap's to cell, which moves
 * it back there.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGenerator;
using Entitas.CodeGenerator.Attributes;



public class UndoSwapSystem : IReactiveSystem, IReactiveExecuteSystem   {

	public TriggerOnEvent trigger { get { return CoreMatcher.UndoSwap.OnEntityAdded(); } }

	public void Execute(List<Entity> entities) {

		foreach (var e in entities) {

			IntVector2 grindPosition = e.undoSwap.to;
			e.ReplaceGridPosition(grindPosition);
		}
	}
}
