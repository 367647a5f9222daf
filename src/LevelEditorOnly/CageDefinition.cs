/*
 * Defines the 's' cage piece on the Cages layer. AddComponents turns the health character into
 * Health and sets the cage's collectable, piece type, layer priority and behavior flags.
 * GetProperties writes the health back as a character, so a cage can be saved and rebuilt. The
 * level-editor subclass also picks a sprite by health.
 */
using Entitas;

public class CageDefinition : BasePieceDefinition
{
	public CageDefinition() : base('s', DefinitionLayer.Cages)
	{ }

	protected override void AddComponents(Entity entity, GemProperties properties)
	{
		// A blank health character gives the default health of 1.
		int health = properties.health != ' ' ? GameBoardConverter.CharToInt(properties.health) : 1;
		entity.AddHealth(health);

		entity.AddCollectable(CollectableType.Cage);
		entity.AddPieceType(PieceType.Cage);
		entity.ReplaceGridLayerPriority(5);
		entity.isCageViewControllerInfo = true;
		entity.isItemLoverHost = true;
		entity.isCarryableByBandit = true;
		entity.isCompanionTarget4 = true;
		entity.isCage = true;
		entity.isActiveAreaAnchor = true;
		entity.isLevelEditorBanditHost = true;
		entity.AddImmuneToOil(OilImmunity.ImmuneToCoverOnly);
	}

	public override GemProperties GetProperties(Entity entity)
	{
		return new GemProperties(GameBoardConverter.IntToChar(entity.health.value), ' ');
	}
}

namespace LevelEditorOnly
{
	public class LevelEditorCageDefinition : CageDefinition
	{
		protected override void AddComponents(Entity entity, GemProperties properties)
		{
			base.AddComponents(entity, properties);
			// This runs after base.AddComponents so that health.value is already set; for example,
			// health 2 selects cage2.png.
			entity.ReplacePieceViewControllerInfo(new SimpleViewControllerInfo(string.Format("assets/leveleditor/sprites_cages/cage{0}.png", entity.health.value), 32));
		}
	}
}
