/*
 * Defines the 'f' frosting layer piece. Its health comes from its character and defaults to 1. It
 * gets a Frost collectable, a damage set of the Gem and SuperGemEaterFull piece types, and
 * prevented proxy damage from item lovers. GetProperties saves just the health.
 */
using System.Collections.Generic;
using Entitas;

public class FrostingDefinition : BasePieceDefinition
    {
        public FrostingDefinition() : base('f', DefinitionLayer.Frosting)
        {
        }

        protected override void AddComponents(Entity entity, GemProperties properties)
        {
            // Blank means unset, so '2' gives 2 and ' ' gives 1.
            int health = properties.health != ' ' ? GameBoardConverter.CharToInt(properties.health) : 1;
            entity.AddHealth(health);
            entity.AddCollectable(CollectableType.Frost);
            var damageTypes = new HashSet<PieceType>();
            damageTypes.Add(PieceType.Gem);
            damageTypes.Add(PieceType.SuperGemEaterFull);
            entity.AddDamageByPieceType(damageTypes);
            entity.AddPreventProxyDamage(DamagerType.ItemLover);
            entity.AddPieceType(PieceType.Frost);
            entity.AddPieceViewControllerInfo( new SimplePrefabViewControllerInfo("assets/assetbundlesources/coregame/frosting.prefab"));
            entity.isActiveAreaAnchor = true;
            // Replace is needed because the base Apply already set Gems priority.
            entity.ReplaceGridLayerPriority((int) GridLayerPriority.Frost);

            entity.AddImmuneToOil(OilImmunity.ImmuneToPuddleAndCover);
        }

        public override GemProperties GetProperties(Entity entity)
        {
            return new GemProperties(GameBoardConverter.IntToChar(entity.health.value), ' ');
        }
    }
