/*
 * Public methods to be called as animation events on this object. They hand off or perform
 * destruction of the configured object, switch lists of objects on or off, and pass sprite-change
 * and anticipation cues to the first matching component under _eventHandler. The methods do not
 * depend on each other and share only the serialized references.
 */
using UnityEngine;

public class AnimationEventHandler : MonoBehaviour
{
    [SerializeField]
    private GameObject _eventHandler;
    [SerializeField]
    private GameObject[] _toBeActivated;
    [SerializeField]
    private GameObject[] _toBeDeactivated;


    public void HandleDestroyGameObject()
    {
        if (_eventHandler != null)
        {
            // A PieceController anywhere under _eventHandler takes over destruction, and the
            // object is destroyed directly only when no such controller is found.
            var controller = _eventHandler.GetComponentInChildren<PieceController>();
            if (controller != null)
            {
                controller.HanldeDestroyGameObject();
            }
            else
            {
                Destroy(_eventHandler);
            }
        }
    }

    public void HandleActivateGameObjects()
    {
        if(_toBeActivated != null)
        {
            foreach(var go in _toBeActivated)
            {
                go.SetActive(true);
            }
        }
    }
    public void HandleDeactivateGameObjects()
    {
        if (_toBeDeactivated != null)
        {
            foreach (var go in _toBeDeactivated)
            {
                go.SetActive(false);
            }
        }
    }

    public void HandleSpriteChange()
    {
        // GetComponentInChildren with an interface type finds the first component implementing it
        // on _eventHandler or its children; if none does, nothing is called.
        var controller = _eventHandler.GetComponentInChildren<ISpriteChangeController>();
        if (controller != null)
        {
            controller.HandleSpriteChange();
        }
    }

    public void HandleAnticipation()
    {
        var controller = _eventHandler.GetComponentInChildren<IAnticipationController>();
        if( controller != null)
        {
            controller.HandleAnticipation();
        }
    }
}
