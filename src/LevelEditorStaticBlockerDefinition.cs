/*
 * Keeps the base static blocker setup but clears its view flag and shows an editor sprite chosen
 * by health.
 */
using Entitas;
public class LevelEditorStaticBlockerDefinition : StaticBlockerDefinition
{
	#region implemented abstract members of BasePieceDefinition

	protected override void AddComponents (Entity entity, GemProperties properties)
	{
		base.AddComponents(entity, properties);

		entity.isStaticBlockerViewControllerInfo = false;
		
		// Health 1 gives staticblocker1.png.
		entity.AddPieceViewControllerInfo(new SimpleViewControllerInfo("assets/leveleditor/sprites_staticblocker/staticblocker"+entity.health.value+".png", 0));
	}
	
	#endregion
}
