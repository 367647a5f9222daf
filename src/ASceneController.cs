/*
 * Base for scene controllers that show or hide one root object, using the controller's own
 * GameObject when no root is assigned; subclasses supply the world id.
 */
using UnityEngine;

public abstract class ASceneController : MonoBehaviour
{
	
	[SerializeField] GameObject _sceneRootObject;

	public abstract string WorldId {
		get;
	}

	public GameObject sceneRootObject {
		get {
			if (!_sceneRootObject) {
				_sceneRootObject = gameObject;
			}
			return _sceneRootObject;
		}
	}

	public bool IsActive => sceneRootObject.activeSelf;

	public void Activate()
	{
		sceneRootObject.SetActive (true);
	}

	public void Deactivate()
	{
		sceneRootObject.SetActive (false);
	}

	public virtual void OnDidGetActivated()
	{

	}
}
