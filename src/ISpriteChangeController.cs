/*
 * Controller that handles a sprite change through a single call.
 */
using UnityEngine;

public interface ISpriteChangeController
{
	void HandleSpriteChange();
}
