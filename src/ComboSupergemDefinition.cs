/*
 * Defines the combo super gem, registered with the base definition under '='. When applied, it
 * makes the entity a colour-removing super gem on the board with its own prefab and despawn
 * animation, and it spawns no companion gem.
 */
using Entitas;
using FabulousMatch.EntitasCode;

public class ComboSupergemDefinition : BaseSuperGemDefinition
{
    public ComboSupergemDefinition() : base('=')
    {

    }

    protected override void AddSuperGemComponents(Entity entity, GemProperties properties)
    {
        entity.AddSuperGem(SuperGemType.ColorRemover);
        entity.isColorRemover = true;
        entity.isComboSupergem = true;
        entity.isGameboardElement = true;
        entity.AddPieceViewControllerInfo(new SimplePrefabViewControllerInfo("assets/assetbundlesources/coregame/gemprefabs/supergems/supergemlasthurrah.prefab"));
        entity.ReplaceDestroyAnimation(new SuperComboGemDespawnAnimation(AnimationPhase.Despawn));
        entity.isSpawnsCompanionGem = false;
    }
}
