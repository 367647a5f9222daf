/*
 * Sets up a color blob for the level editor and turns it back into properties. As with the editor
 * gem, a random color keeps color id 999 and the random sprite instead of drawing a color, and
 * GetProperties gives '#' back for it. Sprites are picked by color and health.
 */
using Entitas;

namespace LevelEditorOnly
{
	public class LevelEditorColorBlobDefinition : BasePieceDefinition
	{
		const int RandomColorId = 999;

		public LevelEditorColorBlobDefinition() : base('o', DefinitionLayer.Gems)
		{
		}

		protected override void AddComponents(Entity entity, GemProperties properties)
		{
			entity.AddPieceType(PieceType.ColorBlob);
			entity.isColorBlob = true;

			int health = properties.health != ' ' ? GameBoardConverter.CharToInt(properties.health) : 1;
			entity.ReplaceHealth(health);

			string spriteName;
			int colorId = RandomColorId;
			if (ColorBlobDefinition.IsRandomColor(properties.color))
			{
				spriteName = string.Format(ResLevelEditor.colorBlobRandomFormat, health);
			}
			else
			{
				colorId = GameBoardConverter.CharToInt(properties.color);
				spriteName = string.Format(ResLevelEditor.colorBlobFormat, colorId, health);
			}
			entity.ReplaceColorId(colorId);
			entity.AddPieceViewControllerInfo(new SimpleViewControllerInfo(spriteName, 0));
		}

		public override GemProperties GetProperties(Entity entity)
		{
			var health = GameBoardConverter.IntToChar(entity.health.value);
			var color = entity.colorId.value == RandomColorId ? '#' : GameBoardConverter.IntToChar(entity.colorId.value);
			return new GemProperties(health, color);
		}
	}
}
