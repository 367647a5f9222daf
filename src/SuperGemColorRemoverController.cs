/*
 * The view of a colour remover supergem; the last hurrah's combo supergem, itself a colour
 * remover, uses it too. Its animations are the piece's own; on despawn it also bursts into
 * particles.
 */
using UnityEngine;

public class SuperGemColorRemoverController : PieceController, ISuperGemComboController
{
    [SerializeField]
    GameObject[] _pfx_despawn;

    public override void Despawn()
    {
        base.Despawn();
        _pfx_despawn.InstantiatePfx(transform.position);
    }
}
