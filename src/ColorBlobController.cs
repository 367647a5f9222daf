/*
 * Presents a color blob piece: the animator holds its host state and health, and a petal material
 * loaded in Init tints the damage and despawn particles. Hide and Trickling switch the mesh
 * renderer off and back on around the base trickle.
 */
using UnityEngine;

public class ColorBlobController : PieceController, IDamagableController, IHostController, IColorBlobController
{
    [SerializeField]
    SkeletonAnimator _skeletonAnimator;
    [SerializeField]
    MeshRenderer _meshRenderer;
    [SerializeField]
    GameObject[] _pfx_damage;
    [SerializeField]
    GameObject[] _pfx_despawn;

    Material _petal;

    public override void SetSortingOrderForSpecificLayer(int yPosition, string layerName)
    {
        if (_meshRenderer.sortingLayerName == layerName)
            _meshRenderer.sortingOrder = SortingOrderHelper.CalculateSortingOrder(yPosition, _meshRenderer.sortingOrder);
    }

    public void Hide()
    {
        _meshRenderer.enabled = false;
    }

    public override void Init(IPieceViewControllerInfo info)
    {
        // Only this info type sets the petal; otherwise _petal keeps its old value, null if never
        // set, and the particle tint in Damage and Despawn follows it.
        if (info is SimpleColoredViewControllerInfo viewControllerInfo)
            _petal = Assets.GetAsset<Material>(viewControllerInfo.petalMaterialName);
    }

    public void SetColor(int color)
    {

    }

    [Options(HostAnimationState.Idle, HostAnimationState.Occupied, HostAnimationState.OccupiedSwap)]
    public void SetState(HostAnimationState state)
    {
        _animator.SetInteger("State", (int)state);
    }

    [Options(1, 2, 3, 4, 5)]
    public void SetHealth(int health)
    {
        _animator.SetInteger("Health", health);
    }

    public override void Trickling()
    {
        // Turns back on the renderer that Hide switched off, before the base trickle runs.
        _meshRenderer.enabled = true;
        base.Trickling();
    }

    public void Damage()
    {
        AudioClipExtensions.AddSoundEffect(Pools.meta, SoundEffectName.ColorBlobHit);
        _animator.SetTrigger("Damage");
        var pfx = _pfx_damage.InstantiatePfx(transform.position);
        pfx.ApplyMaterial(_petal);
    }

    public override void Despawn()
    {
        AudioClipExtensions.AddSoundEffect(Pools.meta, SoundEffectName.ColorBlobHit);
        // The base Despawn is not called here; the animator's Despawn trigger and the tinted
        // particles carry the whole exit.
        _animator.SetTrigger("Despawn");
        var pfx = _pfx_despawn.InstantiatePfx(transform.position);
        pfx.ApplyMaterial(_petal);
    }
}
