/*
 * Gives a bring-down piece its game components without the growth prefab and its destroy
 * animation, and shows the editor's bring-down sprite instead.
 */
using Entitas;
public class LevelEditorBringdownDefinition : BringDownDefinition
{
	#region implemented abstract members of BasePieceDefinition

	protected override void AddComponents (Entity entity, GemProperties properties)
	{
		AddNonVisualComponents(entity);
		entity.AddPieceViewControllerInfo(new SimpleViewControllerInfo(ResLevelEditor.bringDown, 0));
	}

	#endregion
}
