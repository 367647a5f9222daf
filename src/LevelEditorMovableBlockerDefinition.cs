/*
 * Keeps the base movable blocker setup, turning off the static blocker view flag in favour of an
 * editor sprite.
 */
using Entitas;
public class LevelEditorMovableBlockerDefinition : MovableBlockerDefinition 
{
	#region implemented abstract members of BasePieceDefinition

	protected override void AddComponents (Entity entity, GemProperties properties)
	{
		base.AddComponents(entity, properties);

		entity.isStaticBlockerViewControllerInfo = false;
		
		// Health 3 would load movableblocker3.png.
		entity.AddPieceViewControllerInfo(new SimpleViewControllerInfo("assets/leveleditor/sprites_movableblocker/movableblocker"+entity.health.value+".png", 0));
	}
	
	#endregion
}
