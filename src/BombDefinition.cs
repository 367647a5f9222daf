/*
 * Builds the 'b' bomb super gem. Its color character picks a color-numbered sprite and material,
 * and it overrides the super-gem defaults with health 2 and a bomb destroy animation.
 */
using UnityEngine;
using Entitas;

    public class BombDefinition : BaseSuperGemDefinition
    {
        public BombDefinition() : base('b')
        {
        }

        protected override void AddSuperGemComponents(Entity entity, GemProperties properties)
        {
            entity.AddSuperGem(SuperGemType.Bomb);
			entity.isBomb = true;

            var colorId     = GameBoardConverter.CharToInt(properties.color);
            entity.ReplaceColorId(colorId);
            // Swaps the trailing digit for the color id, so color 3 gives supergem-bomb3.png and
            // mat_pfx_petal3.mat.
            var spritePath  = "assets/assetbundlesources/coregame/sprites/supergems/bomb/supergem-bomb0.png".Replace("bomb0.png", "bomb" + colorId +".png");
            var materialPath = "assets/assetbundlesources/coregame/materials/mat_pfx_petal0.mat".Replace("mat_pfx_petal0.mat", "mat_pfx_petal" + colorId + ".mat");
            entity.AddPieceViewControllerInfo(
                new SimpleColoredViewControllerInfo(
                    "assets/assetbundlesources/coregame/gemprefabs/supergems/supergembomb.prefab",
                    spritePath,
                    materialPath
                    )
                );
            // Replace is needed because the super-gem base already set health 1.
            entity.ReplaceHealth(2);
            entity.isGameboardElement = true;
            entity.ReplaceDestroyAnimation(new SuperGemBombAnimation( AnimationPhase.Despawn ));
        }
    }
