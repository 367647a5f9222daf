/*
 * Defines the 'X' empty cell on the Gems layer: a blank piece with a fixed sprite that blocks line
 * removers, draws no background and is immune to oil.
 */
using Entitas;

public class BlankDefinition : BasePieceDefinition
    {
        public BlankDefinition() : base('X', DefinitionLayer.Gems)
        {
        }

        protected override void AddComponents(Entity entity, GemProperties properties)
        {
            entity.AddPieceType(PieceType.Blank);
            entity.AddPieceViewControllerInfo(new SimpleViewControllerInfo("assets/assetbundlesources/coregame/sprites/pieces/blank.png"));
            entity.isLineRemoverBarrier = true;
            entity.isBlank = true;
            entity.hasNoBackground = true;
            entity.isGameboardElement = true;
            entity.AddImmuneToOil(OilImmunity.ImmuneToPuddleAndCover);
        }

        public override GemProperties GetProperties(Entity entity)
        {
            // Nothing varies per cell, so both health and color are saved blank.
            return new GemProperties(' ', ' ');
        }
    }
