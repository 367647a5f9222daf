/*
 * Shows a gem piece that can host a companion gem. Init picks the sprites and an optional petal
 * material from the info. ApplyCompanionGem adopts the companion as a child and hides the gem's
 * own sprite, after which Idle and Hint are mirrored on the companion's animator. Charge and
 * Despawn also depend on whether a companion was applied.
 */
using UnityEngine;

public class GemController : PieceController, ICompanionGemHostController, ISpriteChangeController, IGemController
{
    [SerializeField]
    SpriteRenderer _spriteRenderer;
    [SerializeField]
    GameObject[] _pfx_despawn;

    Sprite _openSprite;
    Material _petal;
    Animator _companionGemAnimator;
    ICompanionGemController _companionGemController;

    public override void Init(IPieceViewControllerInfo info)
    {
        base.Init(info);
        // Turned on here because ApplyCompanionGem turns the sprite off.
        _spriteRenderer.enabled = true;

        if (info is GemViewControllerInfo viewControllerInfo)
        {
            _openSprite = Assets.GetAsset<Sprite>(viewControllerInfo.openSpriteName);
            _spriteRenderer.sprite = Assets.GetAsset<Sprite>(viewControllerInfo.closeSpriteName);
            _petal = Assets.GetAsset<Material>(viewControllerInfo.petalMaterialName);
        }
        else
        {
            // Any info that is not a GemViewControllerInfo must be a SimpleViewControllerInfo, or
            // this cast throws InvalidCastException. Both sprites are the same, so
            // HandleSpriteChange shows no visible change.
            var simpleViewControllerInfo = (SimpleViewControllerInfo)info;
            _openSprite = Assets.GetAsset<Sprite>(simpleViewControllerInfo.spriteName);
            _spriteRenderer.sprite = Assets.GetAsset<Sprite>(simpleViewControllerInfo.spriteName);
            _spriteRenderer.sortingOrder = simpleViewControllerInfo.sortingOrder;
            _petal = null;
        }
    }

    public void ApplyCompanionGem(ICompanionGemController companionGem)
    {
        _companionGemController = companionGem;
        _companionGemAnimator = companionGem.animator;
        // Passing false keeps the local values, then position and scale are reset so the companion
        // sits exactly on the gem.
        companionGem.gameObject.transform.SetParent(gameObject.transform, false);
        companionGem.gameObject.transform.localPosition = Vector3.zero;
        companionGem.gameObject.transform.localScale = Vector3.one;
        _spriteRenderer.enabled = false;
    }

    public ICompanionGemController companionGemController => _companionGemController;

    public override void Idle()
    {
        base.Idle();
        if (_companionGemAnimator != null)
            _companionGemAnimator.Idle();
    }

    public override void Hint(string direction)
    {
        base.Hint(direction);
        if (_companionGemAnimator != null)
            _companionGemAnimator.Hint(direction);
    }

    public override void Despawn()
    {
        base.Despawn();
        // With a companion applied, the gem spawns no despawn particles; nothing in this class
        // clears the companion fields.
        if (_companionGemAnimator == null)
        {
            var pfx = _pfx_despawn.InstantiatePfx(transform.position);
            pfx.ApplyMaterial(_petal);
        }
    }

    public override void HanldeDestroyGameObject()
    {
        var color = _spriteRenderer.color;
        // Only alpha is reset, to 1, so an earlier fade does not linger; the colour channels keep
        // their values.
        color.a = 1;
        _spriteRenderer.color = color;
        base.HanldeDestroyGameObject();
    }

    public void HandleSpriteChange()
    {
        _spriteRenderer.sprite = _openSprite;
    }

    public void Charge()
    {
        _spriteRenderer.sortingLayerName = "CompanionAnimation";
        // ApplyCompanionGem must run first, or _companionGemController is null here.
        _companionGemController.Charge();
    }
}
