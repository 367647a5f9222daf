/*
 * Ends closed UI screens. When a screen's meta entity loses its UIScreen component (SceneLoader
 * dropped its scene's screens) the screen's GameObject is destroyed, and each frame the entity of
 * a screen whose GameObject was destroyed (by its CloseScreen or other code) is removed. The back button (Escape) goes to the top-most screen listening for it.
 */
using Entitas;
using UnityEngine;

public class CloseUIScreenSystem : ISetPool, IExecuteSystem
{
	Pool _metaPool;
	Group _screens;

	public void SetPool(Pool pool)
	{
		_metaPool = pool;
		_screens = pool.GetGroup(MetaMatcher.UIScreen);
		_screens.OnEntityRemoved += DestroyScreenObject;
	}

	public void Execute()
	{
		foreach (var entity in _screens.GetEntities())
		{
			if (entity.uIScreen.instance == null)
				_metaPool.DestroyEntity(entity);
		}

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			var receiver = UIScreenSorter.GetBackButtonReceiver();
			if (receiver != null)
				receiver.onAndroidBackButton();
		}
	}

	void DestroyScreenObject(Group group, Entity entity, int index, IComponent component)
	{
		var screen = ((UIScreenComponent)component).instance;
		var replacedBySame = entity.hasUIScreen && ReferenceEquals(entity.uIScreen.instance, screen);
		if (screen != null && !replacedBySame)
			Object.Destroy(screen.gameObject);
	}
}
