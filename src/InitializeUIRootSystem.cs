/*
 * Builds the UI root when the meta systems start: a canvas filling the screen, kept across scene
 * loads, with its own orthographic camera looking at it (canvas units are screen pixels), both
 * recorded as the meta pool's UIRoot. Then it loads the screens it was given (the development
 * overlay and the loading screen) under it.
 */
using Entitas;
using UnityEngine;

public class InitializeUIRootSystem : ISetPool, IInitializeSystem
{
	const float CAMERA_DISTANCE = 100f;

	readonly UIScreenConfigurationData[] _screens;
	Pool _metaPool;

	public InitializeUIRootSystem(params UIScreenConfigurationData[] screens)
	{
		_screens = screens;
	}

	public void SetPool(Pool pool)
	{
		_metaPool = pool;
	}

	public void Initialize()
	{
		var root = new GameObject("UIRoot");
		root.AddComponent<Canvas>();
		var rectTransform = (RectTransform)root.transform;
		rectTransform.sizeDelta = new Vector2(Screen.width, Screen.height);

		var cameraObject = new GameObject("UICamera");
		cameraObject.transform.SetParent(rectTransform, false);
		cameraObject.transform.localPosition = new Vector3(0f, 0f, -CAMERA_DISTANCE);
		var uiCamera = cameraObject.AddComponent<Camera>();
		uiCamera.orthographic = true;
		uiCamera.orthographicSize = Screen.height / 2f;

		Object.DontDestroyOnLoad(root);
		_metaPool.SetUIRoot(uiCamera, rectTransform);

		foreach (var screen in _screens)
		{
			UIScreenLoader.Load(screen.path, null, screen.options);
		}
	}
}
