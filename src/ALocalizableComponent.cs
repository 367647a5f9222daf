/*
 * Base for Unity components whose displayed text subclasses read and write.
 */
using UnityEngine;

public abstract class ALocalizableComponent : MonoBehaviour{

	public abstract string text {
		set;
		get;
	}

}
