/*
 * Keeps the base frosting setup but swaps its prefab view for the editor sprite of its health.
 */
using Entitas;

namespace LevelEditorOnly
{
	public class LevelEditorFrostingDefinition : FrostingDefinition
	{
		protected override void AddComponents(Entity entity, GemProperties properties)
		{
			base.AddComponents(entity, properties);
			// Below the oil puddle sprite (-1), as frosting lies under everything else on its cell.
			entity.ReplacePieceViewControllerInfo(new SimpleViewControllerInfo(string.Format(ResLevelEditor.frostingFormat, entity.health.value), -2));
		}
	}
}
