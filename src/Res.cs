/*
 * Res.assetMapping tells which asset bundle holds each asset: asset path, as the game names it
 * (e.g. "assets/assetbundlesources/common/..."), to bundle name (e.g. "common"). The table is a
 * JSON object read once from Resources/Res/assetMapping.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public static class Res
{
	private const string ASSET_MAPPING_PATH = "Res/assetMapping";

	private static Dictionary<string, string> _assetMapping;

	public static Dictionary<string, string> assetMapping
	{
		get
		{
			if (_assetMapping == null)
			{
				var mappingFile = Resources.Load<TextAsset>(ASSET_MAPPING_PATH);
				if (mappingFile == null)
				{
					Debug.LogError("No asset mapping at Resources/" + ASSET_MAPPING_PATH + ": no bundled asset can be found");
					_assetMapping = new Dictionary<string, string>();
				}
				else
				{
					_assetMapping = JsonConvert.DeserializeObject<Dictionary<string, string>>(mappingFile.text);
				}
			}
			return _assetMapping;
		}
	}
}
