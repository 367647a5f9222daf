/*
 * Lists the scene asset paths and turns a path into a lowercase scene name.
 */
using System;
using System.IO;

static public class Scenes
{
	public const string Init = "Assets/Scenes/Init Scene.unity";
	public const string CoreGame = "Assets/Scenes/Core Game Scene.unity";
	public const string ForceUpdate = "Assets/Scenes/Force Update Scene.unity";
	public const string World1 = "Assets/AssetSources/Content/World_1/World_1.unity";
	public const string World2 = "Assets/AssetSources/Content/World_2/World_2.unity";
	public const string World3 = "Assets/AssetSources/Content/World_3/World_3.unity";

	public static string GetSceneName(string scene)
	{
		// Drops the folder and extension, then lowercases, so "Assets/Scenes/Init Scene.unity"
		// gives "init scene".
		return Path.GetFileNameWithoutExtension (scene).ToLower ();
	}
}
