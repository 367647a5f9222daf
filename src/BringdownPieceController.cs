/*
 * A bring-down piece goes idle on Init and ignores the info it is given. On Despawn it runs the
 * base despawn, spawns explosion particles at its position and queues the open sound.
 */
using System.Collections.Generic;
using UnityEngine;

public class BringdownPieceController : PieceController, IBringdownPieceController
{
    [SerializeField]
    private MeshRenderer _meshRenderer;

    [SerializeField]
    private GameObject[] _pfx_explode;

    public override void Init(IPieceViewControllerInfo info)
    {
        Idle();
    }

    public override void Despawn()
    {
        base.Despawn();
        List<GameObject> explodeParticles = _pfx_explode.InstantiatePfx(transform.position);
        Pools.meta.AddSoundEffect(SoundEffectName.BringDownOpen);
    }
}
