/*
 * Passes the events of the animation clip playing on its object on to code: the clip's closing
 * event calls OnAnimationEnd, which raises onEnd.
 */
using System;
using UnityEngine;

public class AnimationEventDispatcher : MonoBehaviour
{
	public event Action onEnd;

	public void OnAnimationEnd()
	{
		if (onEnd != null)
			onEnd();
	}
}
