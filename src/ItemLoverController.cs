/*
 * Presents an item lover piece that hops on and off hosts, takes damage and blinks while idle.
 * Init stores the health that the Blink coroutine uses to choose a blink animation. The jump
 * methods pair animator triggers with their own sounds. SpawnFromBoss slides the mesh in from the
 * boss position.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class ItemLoverController : PieceController, IAnticipationController, IDamagableControllerOLD, IInitWithHealthController,
    IItemLoverController
{
    [SerializeField]
    MeshRenderer _meshRenderer;
    [SerializeField]
    GameObject[] _pfx_damage;
    [SerializeField]
    GameObject[] _pfx_despawn;

    int _health;
    public float minBlinkInterval = 0.3f;
    public float maxBlinkInterval = 3f;

    IEnumerator Blink()
    {
        while (true)
        {
            // The wait is spread between the min and max interval: with 0.3 and 3 and a random
            // value of 0.5, it is 0.3 + 0.5 × 2.7 = 1.65 seconds.
            var blinkDuration = minBlinkInterval + GameRandom.view.RandomFloat()*(maxBlinkInterval - minBlinkInterval);
            yield return new WaitForSeconds(blinkDuration);

            // The blink index is drawn up to the health set by Init, e.g. index 2 fires "Blink2";
            // the loop ends only when the coroutine is stopped.
            var blinkIndex = GameRandom.view.RandomInt(1, _health);
            _animator.SetTrigger("Blink" + blinkIndex);
        }
    }

    public override void SetSortingOrderForSpecificLayer(int yPosition, string layerName)
    {
        if (_meshRenderer.sortingLayerName == layerName)
            _meshRenderer.sortingOrder = SortingOrderHelper.CalculateSortingOrder(yPosition, _meshRenderer.sortingOrder);
    }

    public void SetSortingLayer(string layerName)
    {
        _meshRenderer.sortingLayerName = layerName;
    }

    public void Init(int health)
    {
        _animator.SetInteger("Lvl", health);
        _health = health;
    }

    public void IdleOnHost()
    {
        _animator.SetTrigger("JumpIdle");
    }

    public void SpawnFromBoss(Vector3 fromPos, bool spawnOnHost)
    {
        if (spawnOnHost)
            _animator.SetTrigger("JumpSpawn");
        else
            Spawn();

        // From() makes the mesh start at fromPos plus the boss offset and move back to its current
        // local position over the boss spawn duration.
        _meshRenderer.transform.DOLocalMove(fromPos + AnimationDurations.instance.boss1SpawnChildOffset, AnimationDurations.instance.bossSpawnChildDuration).From();
    }

    public void Move(string direction)
    {
        _animator.SetTrigger("Move" + direction);
    }

    public void JumpOn()
    {
        Pools.meta.AddSoundEffect(SoundEffectName.ItemLoverOccupy);
        _animator.SetTrigger("JumpIdle");
    }

    public void Jump()
    {
        Pools.meta.AddSoundEffect(SoundEffectName.ItemLoverMove);
        _animator.SetTrigger("JumpMove");
    }

    public void JumpOff()
    {
        Pools.meta.AddSoundEffect(SoundEffectName.ItemLoverEatFlower);
        _animator.Idle();
    }

    public void Damage(int health, int initialHealth = -1)
    {
        Pools.meta.AddSoundEffect(SoundEffectName.ItemLoverHit);
        _animator.SetTrigger("Damage body");
        _animator.SetInteger("Damage", health);
        _pfx_damage.InstantiatePfx(transform.position);
    }

    public override void Despawn()
    {
        Pools.meta.AddSoundEffect(SoundEffectName.ItemLoverDead);
        if (_animator != null)
        {
            // base.Despawn is not called here; the animator's Despawn and the particles are
            // guarded against a null or empty setup.
            _animator.Despawn();
        }

        if (_pfx_despawn != null && _pfx_despawn.Length > 0)
        {
            _pfx_despawn.InstantiatePfx(transform.position);
        }
    }

    public void HandleAnticipation()
    {
    }
}
