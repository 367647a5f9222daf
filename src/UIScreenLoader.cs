/*
 * Opens UI screens. Load instantiates the prefab at Resources/<path> under the UI root, stretched
 * over it, gives the screen its sorting order, records it in the meta pool (UIScreen and
 * UIScreenConfiguration: path, options and scene root, by default the scene root active at that
 * moment, so that SceneLoader hides and drops it with its scene) and calls its Init. The generic
 * forms return the screen as its controller type. FindUIScreen gives the open screen of a type
 * loaded from a path, LoadIfNotAlreadyPresent loads one only when there is none, and LoadOnTop
 * raises the open screen of a type above all others.
 */
using System;
using Entitas;
using UnityEngine;
using Object = UnityEngine.Object;

public static class UIScreenLoader
{
	public static UIScreen Load(string path, GameObject sceneRoot = null, UIScreenOptions options = UIScreenOptions.Default, int sortingOrder = 0)
	{
		var metaPool = Pools.meta;
		var prefab = Resources.Load<GameObject>(path);
		if (prefab == null)
			throw new ArgumentException("There is no UI screen prefab at Resources/" + path);

		var parent = metaPool.hasUIRoot ? metaPool.uIRoot.rectTransform : null;
		var screenObject = Object.Instantiate(prefab, parent, false);
		var screen = screenObject.GetComponent<UIScreen>();
		if (screen == null)
		{
			Object.Destroy(screenObject);
			throw new ArgumentException("The prefab at Resources/" + path + " has no UIScreen");
		}

		var rectTransform = screenObject.transform as RectTransform;
		if (rectTransform != null)
		{
			rectTransform.anchorMin = Vector2.zero;
			rectTransform.anchorMax = Vector2.one;
			rectTransform.sizeDelta = Vector2.zero;
			rectTransform.anchoredPosition = Vector2.zero;
		}

		UIScreenSorter.SetSortingOrder(screen, sortingOrder);

		if (sceneRoot == null && metaPool.hasSceneLoader)
			sceneRoot = metaPool.sceneLoader.instance.activeSceneRoot;
		metaPool.CreateEntity()
			.AddUIScreen(screen)
			.AddUIScreenConfiguration(path, options, sceneRoot);

		screen.Init();
		return screen;
	}

	public static T Load<T>(string path, UIScreenOptions options = UIScreenOptions.Default, int sortingOrder = 0) where T : UIScreen
	{
		return (T)Load(path, null, options, sortingOrder);
	}

	public static T LoadIfNotAlreadyPresent<T>(string path) where T : UIScreen
	{
		var screen = FindUIScreen<T>(path);
		return screen != null ? screen : Load<T>(path);
	}

	/// <summary>
	/// The open screen of type T raised above every other screen, or null when none is open.
	/// </summary>
	public static T LoadOnTop<T>() where T : UIScreen
	{
		foreach (var entity in Pools.meta.GetEntities(MetaMatcher.UIScreen))
		{
			UIScreen screen = entity.uIScreen.instance;
			if (screen != null && screen is T)
			{
				UIScreenSorter.BringToTop(screen);
				return (T)screen;
			}
		}
		return null;
	}

	public static T FindUIScreen<T>(string path) where T : UIScreen
	{
		foreach (var entity in Pools.meta.GetEntities(MetaMatcher.UIScreenConfiguration))
		{
			if (entity.uIScreenConfiguration.path != path || !entity.hasUIScreen)
				continue;
			UIScreen screen = entity.uIScreen.instance;
			if (screen != null && screen is T)
				return (T)screen;
		}
		return null;
	}
}
