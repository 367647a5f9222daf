/*
 * Defines the oil board piece under symbol '@' on the oil layer. Health is read from the
 * properties character and defaults to 1 when blank, then the oil, collectable and related flags
 * are added. Health 1 gets grid layer priority 1 and any other health gets 6. The level-editor
 * subclass clears the runtime view flag and instead shows a puddle sprite at health 1 or a cover
 * sprite at health 2.
 */
using Entitas;
using LevelEditorOnly;
using UnityEngine;

public class OilDefinition : BasePieceDefinition
{
	public OilDefinition () : base('@', DefinitionLayer.Oil) {}

	public override GemProperties GetProperties (Entity entity)
	{
		// Health is written back as the health character so a saved board reloads with the same
		// value.
		return new GemProperties (GameBoardConverter.IntToChar (entity.health.value), ' ');
	}

	protected override void AddComponents (Entity entity, GemProperties properties)
	{
		int health = properties.health != ' ' ? GameBoardConverter.CharToInt (properties.health) : 1;
		entity.AddHealth (health);
		entity.AddCollectable (CollectableType.Oil);
		entity.AddPieceType (PieceType.Oil);
		entity.AddPreventProxyDamage ( DamagerType.ItemLover );
		entity.ReplaceDestroyAnimation (new OilDespawnAnimation ());
        entity.isOilViewControllerInfo = true;
		entity.isActiveAreaAnchor = true;
        entity.isLevelEditorBanditHost = true;
		entity.isOil = true;
        entity.isItemLoverHost = true;
        if(health == 1) { 
            entity.ReplaceGridLayerPriority(1);
        } else {
            entity.ReplaceGridLayerPriority(6);
        }
	}
}
namespace LevelEditorOnly {
	public class LevelEditorOilDefinition : OilDefinition	{
		protected override void AddComponents (Entity entity, GemProperties properties)
		{
			base.AddComponents (entity, properties);
			entity.isOilViewControllerInfo = false;
            if(entity.health.value == 1) { 
                const string puddle = "assets/leveleditor/sprites_oil/OilPuddle.png";
                entity.AddPieceViewControllerInfo (new SimpleViewControllerInfo(puddle, -1));
            } else if (entity.health.value == 2) {
                const string cover = "assets/leveleditor/sprites_oil/OilCover.png";
                entity.AddPieceViewControllerInfo (new SimpleViewControllerInfo(cover, 9));
            }
		}
	}
}
