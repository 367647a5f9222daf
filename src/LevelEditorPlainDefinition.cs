/*
 * Adds the fixed editor sprite plain.png on top of the base plain piece setup, after the base call
 * has run.
 */
using Entitas;
public class LevelEditorPlainDefinition : PlainDefinition
{
	#region implemented abstract members of BasePieceDefinition

	protected override void AddComponents (Entity entity, GemProperties properties)
	{
		base.AddComponents(entity, properties);
		entity.AddPieceViewControllerInfo(new SimpleViewControllerInfo("assets/leveleditor/sprites/plain.png", 0));
    }
	
	#endregion
}
