/*
 * The gust of wind a line remover's trail sends along the line. Init gives the number of cells it
 * crosses; its animation reports each cell it passes as a wind step (through
 * LineRemoverWindStepAnimationEventHandler), and once it has crossed them all it despawns.
 */
using UnityEngine;

public class LineRemoverWindController : MonoBehaviour, IWindStepHandler
{
    [SerializeField]
    Animator _animator;

    int _stepsLeft;

    public void Init(int cells)
    {
        _stepsLeft = cells;
        if (_stepsLeft <= 0)
            _animator.Despawn();
    }

    public void HandleWindStep()
    {
        _stepsLeft--;
        if (_stepsLeft == 0)
            _animator.Despawn();
    }
}
