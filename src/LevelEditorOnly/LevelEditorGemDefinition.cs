/*
 * Sets up a gem entity for the level editor and turns it back into properties. A random color gets
 * the editor's random-gem sprite and color id 999. Any other color char becomes an int id that
 * picks the matching numbered core-game gem sprite. GetProperties maps the id back to a char, and
 * 999 gives '#'.
 */
using Entitas;
using UnityEngine;

namespace LevelEditorOnly
{
    public class LevelEditorGemDefinition : BasePieceDefinition
    {
        public LevelEditorGemDefinition() : base('*', DefinitionLayer.Gems) 
        {
        }

        #region implemented abstract members of BasePieceDefinition
        protected override void AddComponents(Entity entity, GemProperties properties)
        {
			entity.AddPieceType(PieceType.Gem);

            int colorId = 999;
            if (GemDefinition.IsRandomColor(properties.color))
			{
                entity.AddPieceViewControllerInfo(new SimpleViewControllerInfo("assets/leveleditor/sprites/gemrandom.png", 0));
            }
            else
            {
                colorId = GameBoardConverter.CharToInt(properties.color);
                
                // Only the file name is swapped, so color id 3 gives .../sprites/gems/gem3.png.
                string spriteName = "assets/assetbundlesources/coregame/sprites/gems/gem0.png".Replace("gem0.png", "gem" + colorId + ".png");
				entity.AddPieceViewControllerInfo(new SimpleViewControllerInfo(spriteName, 0));
			}

			entity.ReplaceColorId(colorId);

			entity.isGem = true;
			
			entity.isCompanionGemSpawnHost = true;
		}
		
		public override GemProperties GetProperties(Entity entity)
        {
            if (entity.colorId.value == 999)
            {
                return new GemProperties(' ', '#');
            }
            else
            {
                return new GemProperties(' ', GameBoardConverter.IntToChar(entity.colorId.value));
            }
		}
        #endregion
        
    }
}
