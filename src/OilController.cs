/*
 * Presents an oil piece that acts as a host and spreads across the board. Health decides the
 * sorting layer: 2 goes on OilCover, and any other value on OilPuddle. The grow sound plays with
 * each health change and each grow. Boss spawns either slide the main oil in from the boss or
 * drive secondary spawn or grow animations by direction.
 */
using DG.Tweening;
using UnityEngine;

public class OilController : PieceController, IDamagableController, IHostController, IInitWithHealthController, IOilController
{
    [SerializeField]
    MeshRenderer _meshRenderer;
    [SerializeField]
    GameObject[] _pfx_damage;
    [SerializeField]
    GameObject[] _pfx_despawn;

    public override void SetSortingOrderForSpecificLayer(int yPosition, string layerName)
    {
        // Unlike pieces that check the layer first, this re-sorts on every call, whatever
        // layerName says.
        _meshRenderer.sortingOrder = SortingOrderHelper.CalculateSortingOrder(yPosition, _meshRenderer.sortingOrder);
    }

    [Options(HostAnimationState.Idle, HostAnimationState.Occupied, HostAnimationState.OccupiedSwap)]
    public void SetState(HostAnimationState state)
    {
        _animator.SetInteger("State", (int)state);
    }

    [Options(1, 2)]
    public void Init(int health)
    {
        // Init goes through SetHealth, so it also sets the layer and plays the grow sound.
        SetState(HostAnimationState.Idle);
        SetHealth(health);
    }

    [Options(1, 2)]
    public void Spawn(int health)
    {
        _animator.SetInteger("Spawn", health);
    }

    public override void Despawn()
    {
        PlayHitSound();
        base.Despawn();
    }



    [Options("Up", "Right", "Down", "Left")]
    public void Grow(string direction)
    {
        PlayGrowSound();
        _animator.SetTrigger("Grow" + direction);
    }

    [Options(1, 2)]
    public void SetHealth(int health)
    {
        _animator.SetInteger("Health", health);
        if (health == 2)
            UpdateSortingLayer("OilCover");
        else
            UpdateSortingLayer("OilPuddle");
        PlayGrowSound();
    }

    public void Damage()
    {
        PlayHitSound();
        _animator.SetTrigger("Damage");
    }

    public void SpawnSecondaryFromBoss(bool isTransformed, IntVector2 dirVector)
    {
        if (!isTransformed)
        {
            // When not transformed, up, right, down and left map to Spawn values 2 to 5; any other
            // vector keeps 0 and nothing happens.
            var dirNumber = 0;
            if (dirVector == IntVector2.up)
                dirNumber = 2;
            else if (dirVector == IntVector2.right)
                dirNumber = 3;
            else if (dirVector == IntVector2.down)
                dirNumber = 4;
            else if (dirVector == IntVector2.left)
                dirNumber = 5;
            if(dirNumber > 0)
            {
                _animator.SetInteger("Spawn", dirNumber);
                UpdateSortingLayer("OilPuddle");
            }
        }
        else
        {
            // When transformed, the same directions become Grow triggers such as "GrowUp" and the
            // oil moves to OilCover; any other vector does nothing.
            var dir = string.Empty;
            if (dirVector == IntVector2.up)
                dir = "Up";
            else if (dirVector == IntVector2.right)
                dir = "Right";
            else if (dirVector == IntVector2.down)
                dir = "Down";
            else if (dirVector == IntVector2.left)
                dir = "Left";

            if (!string.IsNullOrEmpty(dir))
            {
                Grow(dir);
                UpdateSortingLayer("OilCover");
            }
        }
    }

    public void SpawnPrimaryFromBoss(bool isTransformed, Vector3 fromPos)
    {
        // The steps run in order: set Spawn 1 on the Foreground layer, slide the mesh from fromPos
        // plus the boss offset back to its place, then move to OilCover and play the grow sound.
        var tween = DOTween.Sequence();

        tween.AppendCallback(() =>
        {
            _animator.SetInteger("Spawn", 1);
            UpdateSortingLayer("Foreground");
        });

        tween.Append(_meshRenderer.transform.DOLocalMove(fromPos + AnimationDurations.instance.boss3SpawnChildOffset, 
            AnimationDurations.instance.bossSpawnOilChildDuration).From());

        tween.AppendCallback(() => { UpdateSortingLayer("OilCover"); PlayGrowSound(); });

        tween.Play();
    }

    private void PlayGrowSound()
    {
        Pools.meta.AddSoundEffect(SoundEffectName.OilGrow);
    }

    private void PlayHitSound()
    {
        Pools.meta.AddSoundEffect(SoundEffectName.OilHit);
    }

    private void UpdateSortingLayer(string layerName)
    {
        // The renderer on this GameObject is looked up on each call rather than cached.
        gameObject.GetComponent<Renderer>().sortingLayerName = layerName;
    }
}
