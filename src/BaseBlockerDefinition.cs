/*
 * Sets up any blocker on the Gems layer. It adds a fixed set of flags plus health parsed from the
 * level's health character, and GetProperties turns that health back into a character when saving.
 */
using UnityEngine;
using Entitas;

public abstract class BaseBlockerDefinition : BasePieceDefinition
{
    protected BaseBlockerDefinition(char type) : base( type, DefinitionLayer.Gems)
	{
	}

	protected override void AddComponents(Entity entity, GemProperties properties)
	{
		entity.isBlocker = true;
		entity.isDamagableByNeighbor = true;
		entity.isItemLoverHost = true;
        entity.isActiveAreaAnchor = true;
        entity.isCageHost = true;
        entity.isCarryableByBandit = true;
        entity.isLevelEditorBanditHost = true;
        // A blank character means no health was given, so the default is 1; '3' would give 3.
        if (properties.health == ' ')
        {
            entity.AddHealth(1);
        }
        else
        {
            entity.AddHealth(GameBoardConverter.CharToInt(properties.health));
        }
    }

	public override GemProperties GetProperties(Entity entity)
	{
        return new GemProperties(GameBoardConverter.IntToChar(entity.health.value), ' ');
    }
}
