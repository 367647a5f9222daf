/*
 * Builds and animates a companion gem that sits on top of a host gem. CreateCompanionGem loads the
 * companion and color sprites, starts both animators and hands itself to the host, which reparents
 * it. Charge later moves every sprite renderer to the CompanionAnimation sorting layer and starts
 * the fly-up with charge particles. Init applies the board mask material, and SpawnSoul shows the
 * soul sprite with its effect.
 */
using System;
using UnityEngine;

public class CompanionGemController : MonoBehaviour, ICompanionGemController
{
    [SerializeField]
    SpriteRenderer _soulRenderer;
    [SerializeField]
    SpriteRenderer _companionRenderer;
    [SerializeField]
    SpriteRenderer _colorRenderer;
    [SerializeField]
    SpriteRenderer _glowRingRenderer;
    [SerializeField]
    Animator _animator;
    [SerializeField]
    Animator _newAnimator;
    [SerializeField]
    GameObject[] _pfx_soulCreation;
    [SerializeField]
    GameObject[] _pfx_chargeCompanion;
    [SerializeField]
    GameObject[] _pfx_despawn;

    public Animator animator => _newAnimator;

    public void Init()
    {
        gameObject.ApplyMaskMaterial();
    }

    public void SpawnSoul()
    {
        _soulRenderer.enabled = true;
        _pfx_soulCreation.InstantiatePfx(transform.position);
    }

    public void CreateCompanionGem(CompanionType companionType, ICompanionGemHostController host, int color)
    {
        // Each file name comes from swapping the last segment of a fixed path, e.g. color 2 gives
        // "companiongema2.png"; the companion sprite uses the lowercased enum name.
        var spritePathCompanion = "assets/assetbundlesources/coregame/sprites/gems/companion1_1.png".Replace("companion1_1.png", companionType.ToString().ToLower() + ".png");
        var spritePathColorA = "assets/assetbundlesources/coregame/sprites/gems/companiongema0.png".Replace("companiongema0.png", "companiongema" + color + ".png");
        var spritePathColorB = "assets/assetbundlesources/coregame/sprites/gems/companiongemb0.png".Replace("companiongemb0.png", "companiongemb" + color + ".png");

        _companionRenderer.sprite = Assets.GetAsset<Sprite>(spritePathCompanion);
        _colorRenderer.sprite = Assets.GetAsset<Sprite>(spritePathColorA);

        _animator.SetTrigger("Creation");
        _newAnimator.Spawn();
        host.ApplyCompanionGem(this);
    }

    public void Charge()
    {
        EachChild(transform, GetSpriteRendererChildren, MoveToCompanionAnimationLayer);
        // After the layer move, these fixed orders put the glow ring above the companion sprite,
        // which sits above the color sprite.
        _colorRenderer.sortingOrder = 2;
        _companionRenderer.sortingOrder = 3;
        _glowRingRenderer.sortingOrder = 4;
        _newAnimator.SetTrigger("FlyUp");
        var list = _pfx_chargeCompanion.InstantiatePfx(transform.position);
        foreach (var gameObject in list)
            gameObject.transform.SetParent(_newAnimator.gameObject.transform);
    }

    SpriteRenderer[] GetSpriteRendererChildren(Transform go)
    {
        return go.GetComponentsInChildren<SpriteRenderer>();
    }

    void MoveToCompanionAnimationLayer(SpriteRenderer r)
    {
        var sortingOrder = r.sortingOrder;
        r.sortingLayerName = "CompanionAnimation";
        r.sortingOrder = sortingOrder;
    }

    public void Despawn()
    {
        _animator.Despawn();
    }

    static void EachChild<T>(Transform go, Func<Transform, T[]> selectChildren, Action<T> action)
    {
        var children = go.GetComponentsInChildren<Transform>();
        foreach (var child in children)
        {
            if (child == go)
                continue;

            EachChild(child, selectChildren, action);
        }

        foreach (var i in selectChildren(go))
            action(i);
    }

    GameObject ICompanionGemController.gameObject => gameObject;
}
