/*
 * Keeps the base super gem eater setup, clears its view flag and shows a health-numbered editor
 * sprite.
 */
using Entitas;
public class LevelEditorSuperGemEaterDefinition : SuperGemEaterDefinition
{
	#region implemented abstract members of BasePieceDefinition

	protected override void AddComponents (Entity entity, GemProperties properties)
	{
		base.AddComponents(entity, properties);

		entity.isSuperGemEaterViewControllerInfo = false;
		
		// File names use a capital E, so health 2 gives superGemEater2.png.
		entity.AddPieceViewControllerInfo(new SimpleViewControllerInfo("assets/leveleditor/sprites_supergemeater/superGemEater"+entity.health.value+".png", 0));
	}
    #endregion
}
