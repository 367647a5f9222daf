/*
 * Defines the '↓' bridge tile on the Gems layer: a bridge piece with its own tile prefab, no
 * background and oil immunity, saved with blank health and color.
 */
using UnityEngine;
using Entitas;

public class BridgeDefinition : BasePieceDefinition
    {
        public BridgeDefinition() : base('↓', DefinitionLayer.Gems)
        {
        }

        protected override void AddComponents(Entity entity, GemProperties properties)
        {
			entity.AddPieceType(PieceType.Bridge);
            entity.AddPieceViewControllerInfo( new BridgeTileControllerInfo("assets/assetbundlesources/coregame/bridgetile.prefab") );
            entity.isBridge = true;
            entity.hasNoBackground = true;
            entity.isGameboardElement = true;
            entity.AddImmuneToOil(OilImmunity.ImmuneToPuddleAndCover);
        }

        public override GemProperties GetProperties(Entity entity)
        {
            // Nothing varies per cell, so no properties are stored.
            return new GemProperties(' ', ' ');
        }
    }
