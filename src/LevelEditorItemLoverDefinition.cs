/*
 * Keeps the base item lover setup but swaps its view for a plain editor sprite.
 */
using Entitas;
public class LevelEditorItemLoverDefinition : ItemLoverDefinition
{
	#region implemented abstract members of BasePieceDefinition

	protected override void AddComponents (Entity entity, GemProperties properties)
	{
		base.AddComponents(entity, properties);

		entity.isItemLoverViewControllerInfo = false;

		// Health is read after the base call, so health 2 picks itemlover2.png.
		entity.AddPieceViewControllerInfo(new SimpleViewControllerInfo("assets/leveleditor/sprites_itemlover/itemlover"+entity.health.value+".png", 10));
	}
	
	#endregion
}
