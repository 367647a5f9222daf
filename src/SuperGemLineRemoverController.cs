/*
 * The view of a row or column remover supergem: two sprites in its gem colour (the wide line and
 * the narrow one) and petals of that colour when it despawns.
 */
using UnityEngine;

public class SuperGemLineRemoverController : PieceController
{
    [SerializeField]
    SpriteRenderer _spriteRendererA;
    [SerializeField]
    SpriteRenderer _spriteRendererB;
    [SerializeField]
    GameObject[] _pfx_despawn;

    Material _petal;

    public override void Init(IPieceViewControllerInfo info)
    {
        base.Init(info);
        var viewControllerInfo = (LineRemoverViewControllerInfo)info;
        _spriteRendererA.sprite = Assets.GetAsset<Sprite>(viewControllerInfo.spriteNameA);
        _spriteRendererB.sprite = Assets.GetAsset<Sprite>(viewControllerInfo.spriteNameB);
        _petal = Assets.GetAsset<Material>(viewControllerInfo.petalMaterialName);
    }

    public override void Despawn()
    {
        base.Despawn();
        _pfx_despawn.InstantiatePfx(transform.position).ApplyMaterial(_petal);
    }
}
