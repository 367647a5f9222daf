/*
 * Forwards HandleWindStep to the first IWindStepHandler on _eventHandler or its children, and does
 * nothing when none is found.
 */
using UnityEngine;

public class LineRemoverWindStepAnimationEventHandler : MonoBehaviour
{
    [SerializeField]
    private GameObject _eventHandler;

    public void HandleWindStep()
    {
        var windStepHandler = _eventHandler.GetComponentInChildren<IWindStepHandler>();
        {
            if (windStepHandler != null)
            {
                windStepHandler.HandleWindStep();
            }
        }
    }
}
