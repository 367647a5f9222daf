/*
 * The view of a supergem eater: a creature with health that walks the board and swallows the
 * supergems it reaches. Its animator shows its state (idle, carrying an item lover or a bandit,
 * caged), its health and how many supergems it holds. Eat opens the mouth and draws the supergem
 * into it over the eat duration (after which the supergem's view is destroyed); the eat clip's
 * anticipation event (HandleAnticipation) hides the supergem once the mouth closes on it. Item
 * lovers jump on and off it as on any host.
 */
using DG.Tweening;
using UnityEngine;

public class SuperGemEaterController : PieceController, ISuperGemEaterController
{
    [SerializeField]
    MeshRenderer _meshRenderer;
    [SerializeField]
    GameObject[] _pfx_damage;
    [SerializeField]
    GameObject[] _pfx_despawn;

    GameObject _target;

    public void SetSortingLayer(string layerName)
    {
        _meshRenderer.sortingLayerName = layerName;
    }

    public void Init(SuperGemEaterViewState state, int health)
    {
        SetState(state);
        SetHealth(health);
        _animator.SetTrigger("Init");
    }

    [Options(SuperGemEaterViewState.Idle, SuperGemEaterViewState.OccupiedByItemLover, SuperGemEaterViewState.OccupiedByBandit, SuperGemEaterViewState.Caged)]
    public void SetState(SuperGemEaterViewState state)
    {
        _animator.SetInteger("State", (int) state);
    }

    [Options("Up", "Right", "Down", "Left")]
    public void Move(string direction)
    {
        Pools.meta.AddSoundEffect(SoundEffectName.SuperGemEaterMove);
        _animator.SetTrigger("Move" + direction);
    }

    public void SetSuperGemsCollected(int count)
    {
        _animator.SetInteger("SuperGems", count);
    }

    public void Eat(GameObject target)
    {
        _target = target;
        Pools.meta.AddSoundEffect(SoundEffectName.SuperGemEaterEat);
        _animator.SetTrigger("Eat");

        var swallowDuration = AnimationDurations.instance.SuperGemEaterEatDuration;
        target.transform.DOMove(transform.position, swallowDuration);
        target.transform.DOScale(Vector3.zero, swallowDuration);
    }

    public void HandleAnticipation()
    {
        if (_target != null)
        {
            _target.SetActive(false);
        }
        _target = null;
    }

    [Options(1, 2, 3, 4, 5)]
    public void SetHealth(int health)
    {
        _animator.SetInteger("Health", health);
    }

    public void Damage()
    {
        Pools.meta.AddSoundEffect(SoundEffectName.SuperGemEaterHit);
        _animator.SetTrigger("Damage");
        _pfx_damage.InstantiatePfx(transform.position);
    }

    public void JumpOn()
    {
        SetState(SuperGemEaterViewState.OccupiedByItemLover);
    }

    public void JumpOff()
    {
        SetState(SuperGemEaterViewState.Idle);
    }

    public void JumpSwap()
    {
        _animator.SetTrigger("HostSwap");
    }

    public override void Despawn()
    {
        Pools.meta.AddSoundEffect(SoundEffectName.SuperGemEaterDead);
        base.Despawn();
        _pfx_despawn.InstantiatePfx(transform.position);
    }
}
