/*
 * The view of a bomb supergem, drawn with its gem colour's sprite. A bomb goes off twice: the
 * first hit (its health drops from two to one) plays the first explosion, its despawn the second;
 * both burst into petals of its colour.
 */
using UnityEngine;

public class SuperGemBombController : PieceController, IDamagableControllerOLD
{
    [SerializeField]
    SpriteRenderer _spriteRenderer;
    [SerializeField]
    GameObject[] _pfx_damage;
    [SerializeField]
    GameObject[] _pfx_despawn;

    Material _petal;

    public override void Init(IPieceViewControllerInfo info)
    {
        base.Init(info);
        var viewControllerInfo = (SimpleColoredViewControllerInfo)info;
        _spriteRenderer.sprite = Assets.GetAsset<Sprite>(viewControllerInfo.spriteName);
        _petal = Assets.GetAsset<Material>(viewControllerInfo.petalMaterialName);
    }

    public void Damage(int health, int initialHealth = -1)
    {
        Pools.meta.AddSoundEffect(SoundEffectName.ActivateBombFirstExplosion);
        _animator.SetTrigger("Damage");
        _pfx_damage.InstantiatePfx(transform.position).ApplyMaterial(_petal);
    }

    public override void Despawn()
    {
        Pools.meta.AddSoundEffect(SoundEffectName.ActivateBombSecondExplosion);
        base.Despawn();
        _pfx_despawn.InstantiatePfx(transform.position).ApplyMaterial(_petal);
    }
}
