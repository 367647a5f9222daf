/*
 * Loads a language's localization text from Unity Resources.
 */
using UnityEngine;

public class ResourceLocalizationLoader : ILocalizationLoader
{
	public string LoadLocalizationProperites(string crowdinCode)
	{
		string localizationResourcePath = ContentConstants.GetLocalizationResourcePath(crowdinCode);
		TextAsset textAsset = Resources.Load<TextAsset>(localizationResourcePath);
		// Unity's bool conversion is false when no asset was found at that path, which yields an
		// empty string.
		if ((bool)textAsset)
		{
			return textAsset.text;
		}
		return string.Empty;
	}
}
