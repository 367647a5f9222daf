/*
 * World map animation flow step: waits while a scene is loading, that is until the SceneLoader has
 * hidden the loading screen, so the map's animations are seen.
 */
using System.Collections;
using Entitas;

public class WaitTillLoadingScreenHiddenSystem : AWorldMapAnimationRoutineSystem
{
	public WaitTillLoadingScreenHiddenSystem(Pool metaPool) : base(metaPool)
	{
	}

	public override WorldMapAnimationState animationStep => WorldMapAnimationState.WaitTillLoadingScreenHidden;

	protected override IEnumerator Play()
	{
		while (metaPool.hasSceneLoading)
		{
			yield return null;
		}
	}
}
