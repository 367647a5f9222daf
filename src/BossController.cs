/*
 * Plays a boss piece's animations and sounds and releases the minions the boss spawns. SetBoss
 * stores the boss type and caches its three sounds from a per-type table built in the constructor.
 * Children are queued with RegisterChildToSpwan and released together in HandleAnticipation, which
 * then empties the queue. Damage and SpawnChild both set the IsWeak flag from the remaining health
 * fraction, and Despawn runs its sound, base despawn and particles once.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class BossController : PieceController, IAnticipationController, IDamagableControllerOLD, IInitWithHealthController, IBossController
{
    private BossType _bossType;
    [SerializeField]
    private GameObject[] _pfx_despawn;
    [SerializeField]
    private GameObject[] _pfx_spawn;

    enum SoundType
    {
        Undefined,
        Hit,
        Dead,
        SpawnChild,
    }
    
    /// <summary>
    /// Holds the sound for each SoundType, per boss type; no boss has an entry for Undefined.
    /// </summary>
    private Dictionary<BossType, Dictionary<SoundType, SoundEffectName>> _soundMap;
    
    public BossController()
    {
        _soundMap = new Dictionary<BossType, Dictionary<SoundType, SoundEffectName>>()
        {
            {BossType.Boss1, new Dictionary<SoundType, SoundEffectName>()
            {
                {SoundType.Hit, SoundEffectName.Boss1Hit},
                {SoundType.Dead, SoundEffectName.Boss1Dead},
                {SoundType.SpawnChild, SoundEffectName.Boss1SpawnItemLover},
            }},
            {BossType.Boss2, new Dictionary<SoundType, SoundEffectName>()
            {
                {SoundType.Hit, SoundEffectName.Boss2Hit},
                {SoundType.Dead, SoundEffectName.Boss2Dead},
                {SoundType.SpawnChild, SoundEffectName.Boss2SpawnCage},
            }},
            {BossType.Boss3, new Dictionary<SoundType, SoundEffectName>()
            {
                {SoundType.Hit, SoundEffectName.Boss3Hit},
                {SoundType.Dead, SoundEffectName.Boss3Dead},
                {SoundType.SpawnChild, SoundEffectName.Boss3SpawnOil},
            }}
        };
    }
    
    /// <summary>
    /// Entities queued for the next HandleAnticipation call, which clears the list.
    /// </summary>
    private List<Entity> _childrenToSpawn = new List<Entity>();

    /// <summary>
    /// Guards Despawn so its sound, base despawn and particles happen once, even if Despawn is
    /// called again.
    /// </summary>
    private bool _didDespawn = false;
    private SoundEffectName _hitSound;
    private SoundEffectName _deadSound;
    private SoundEffectName _spawnChildSound;

    public void SetBoss(BossType bossType)
    {
        _bossType = bossType;
        _hitSound = SoundFor(bossType, SoundType.Hit);
        _deadSound = SoundFor(bossType, SoundType.Dead);
        _spawnChildSound = SoundFor(bossType, SoundType.SpawnChild);
    }

    /// <summary>
    /// If the boss has no table, this returns None; if the table lacks the type, TryGetValue writes
    /// the enum's default value instead.
    /// </summary>
    SoundEffectName SoundFor(BossType boss, SoundType type)
    {
        SoundEffectName sound = SoundEffectName.None;
        if (_soundMap.ContainsKey(boss))
        {
            _soundMap[boss].TryGetValue(type, out sound);
        }
        return sound;
    }
    
    public void Init(int health)
    {
        _animator.SetInteger("Lvl", health);
        _animator.SetTrigger("Idle");
    }

    public void Damage(int health, int initialHealth = -1)
    {
        // Example: health 3 with initialHealth 10 gives 0.3, which is at or below 0.33, so IsWeak
        // is set; 4 of 10 gives 0.4 and clears it. If initialHealth is left at -1, any positive
        // health gives a negative fraction and IsWeak is set.
        var healthFraction = (float)health / (float) initialHealth;
        bool isWeak = healthFraction <= 0.33f;
        _animator.SetBool("IsWeak", isWeak);
        _animator.SetTrigger("Damage");
        Pools.meta.AddSoundEffect(_hitSound);
    }

    public void SpawnChild(int health, int initialHealth)
    {
        var healthFraction = (float)health / (float) initialHealth;
        bool isWeak = healthFraction <= 0.33f;
        _animator.SetBool("IsWeak", isWeak);
        _animator.SetTrigger("SpawnMinions");
        _pfx_spawn.InstantiatePfx(transform.position);
    }

    /// <summary>
    /// For Boss1 and Boss2, each queued child is initialised and played out from the boss, with one
    /// spawn sound per child. Boss3 plays a single sound and releases nothing.
    /// </summary>
    public void HandleAnticipation()
    {
        var core = Pools.core;
        var meta = Pools.meta;
        if (_bossType == BossType.Boss1)
        {
            foreach (var entity in _childrenToSpawn)
            {
                Vector3 spawnPos = transform.position;
                // The boss position minus the child's grid position is handed to SpawnFromBoss;
                // for example, a boss at (4,6) and a child at (2,3) give (2,3).
                Vector3 position = spawnPos - (Vector3) entity.gridPosition.position;
                var itemLover = (ItemLoverController) entity.pieceViewController.viewController;
                itemLover.Init(entity.health.value);

                var itemLoverHost = core.GetItemLoverHost(entity.gridPosition.position);
                // The second argument tells SpawnFromBoss whether a host exists at the child's
                // cell.
                itemLover.SpawnFromBoss(position, itemLoverHost != null);
                
                meta.AddSoundEffect(_spawnChildSound);
            }
        }
        else if (_bossType == BossType.Boss2)
        {
            foreach (var entity in _childrenToSpawn)
            {
                Vector3 spawnPos = transform.position;
                Vector3 position = spawnPos - (Vector3) entity.gridPosition.position;
                var cageController = (CageController) entity.pieceViewController.viewController;
                cageController.Init(entity.health.value);
                cageController.SpawnFromBoss(position, entity.health.value);
                
                meta.AddSoundEffect(_spawnChildSound);
            }
        }
        else if (_bossType == BossType.Boss3)
        {
            meta.AddSoundEffect(_spawnChildSound);
        }

        // The queue is emptied after every call, whatever the boss type, so each child is released
        // once and Boss3 registrations are dropped.
        _childrenToSpawn.Clear();
    }

    public void RegisterChildToSpwan(Entity entity, BossType type)
    {
        // A mismatch is only logged; the entity is still queued.
        if (type != _bossType)
        {
            Debug.LogWarning("Wrong entity is added to the boss controller. There is a mismatch in boss type");
        }

        _childrenToSpawn.Add(entity);
    }

    public override void Despawn()
    {
        if (this.gameObject != null)
        {
            var meshRenderer = GetComponentInChildren<MeshRenderer>();
            var center = new Vector3(0, 0, 0);
            // Particles go to the centre of the bounds of the first MeshRenderer on this object or
            // its children; if there is none, they go to the transform position.
            if (meshRenderer != null)
            {
                center = meshRenderer.bounds.center;
            }

            if (!_didDespawn)
            {
                Pools.meta.AddSoundEffect(_deadSound);
                _didDespawn = true;
                base.Despawn();
                if (meshRenderer != null)
                {
                    _pfx_despawn.InstantiatePfx(center);
                }
                else
                {
                    _pfx_despawn.InstantiatePfx(transform.position);
                }
            }
        }
    }

}
