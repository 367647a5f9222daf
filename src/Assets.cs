/*
 * Loads asset bundles from the streaming assets folder as coroutine promises and keeps one
 * AssetBundleCache per bundle name in a static table. Assets.GetAsset first looks up an asset's
 * bundle name in Res.assetMapping, then asks that bundle's cache, which loads each asset once and
 * keeps it. A bundle must be loaded before its assets can be fetched, and unloading removes it
 * from the table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;


/// <summary>
/// Wraps one bundle and memoizes the assets loaded from it by name.
/// </summary>
public class AssetBundleCache
{
	private AssetBundle _assetBundle;
	private readonly Dictionary<string, Object> _cache;

	public AssetBundleCache(AssetBundle assetBundle)
	{
		_assetBundle = assetBundle;
		_cache = new Dictionary<string, Object>();
	}
	
	public AssetBundle assetBundle
	{
		get { return _assetBundle; }
	}
	
	public string[] GetAllAssetNames()
	{
		return _assetBundle.GetAllAssetNames();
	}
	
	public string[] GetCachedAssetNames()
	{
		return _cache.Keys.ToArray();
	}
	
	public virtual T GetAsset<T>(string assetName) where T : Object
	{
		Object asset;
		// The cache key is the name alone, so a later call with a different T returns the first
		// loaded object, and the cast throws if it is not a T.
		if (!_cache.TryGetValue(assetName, out asset))
		{
			asset = _assetBundle.LoadAsset<T>(assetName);
			_cache.Add(assetName, asset);
		}

		return (T) asset;
	}

	public virtual bool HasAsset(string assetName)
	{
		// Cached names still count as present after the bundle was unloaded with clearCache false.
		if (_cache.ContainsKey(assetName))
		{
			return true;
		}

		return _assetBundle != null && _assetBundle.Contains(assetName);
	}

	public virtual void CacheAllAssets()
	{
		foreach (var assetName in _assetBundle.GetAllAssetNames())
		{
			GetAsset<Object>(assetName);
		}
	}

	public virtual void UnloadAssetBundle(bool unloadAllLoadedObjects, bool clearCache)
	{
		_assetBundle.Unload(unloadAllLoadedObjects);
		// After this, only names that are already cached can still be fetched through GetAsset.
		_assetBundle = null;
		
		if (clearCache)
		{
			_cache.Clear();	
		}
	}
}

public static class Assets
{
	private static Dictionary<string, AssetBundleCache> _loadedAssetBundles = new Dictionary<string, AssetBundleCache>();
	
	public static Promises.Promise<AssetBundleCache[]> LoadStreamingAssetBundlesAsync(string variant, params string[] assetBundleNames)
	{
		var assetBundles = new List<AssetBundleCache>(assetBundleNames.Length);
		
		Promises.Promise<AssetBundleCache> promise = null;
		for (var i = 0; i < assetBundleNames.Length; i++)
		{
			var assetBundleName = assetBundleNames[i];
			// Each step stores the previous bundle and starts the next load, so bundles load one
			// after another and the array keeps the order of the names. At least one name is
			// needed to start the chain.
			if (promise != null)
			{
				promise = promise.ThenCoroutine<AssetBundleCache>(abc =>
					                                {
						                                assetBundles.Add(abc);
						                                return LoadStreamingAssetBundleAsync(variant, assetBundleName);
					                                });
			}
			else
			{
				promise = Promises.Promise.WithCoroutine<AssetBundleCache>(() => LoadStreamingAssetBundleAsync(variant, assetBundleName));
			}	
		}
		
		return promise.ThenCoroutine<AssetBundleCache[]>(abc =>
			                             {
				                             assetBundles.Add(abc);
				                             return createAssetBundleArray(assetBundles);
			                             });
	}

	/// <summary>
	/// Yields the array as a one-step coroutine so it can pass through ThenCoroutine like the loads
	/// do.
	/// </summary>
	private static IEnumerator createAssetBundleArray(List<AssetBundleCache> assetBundles)
	{
		yield return assetBundles.ToArray();
	}

	public static IEnumerator LoadStreamingAssetBundleAsync(string variant, string assetBundleName, int version = 0)
	{
		var url = buildPlatformUrl(assetBundleName, variant);

		AssetBundleCache assetBundleCache;
		// The table is keyed by bundle name only, so a later call with another variant gets the
		// bundle that was loaded first.
		if (!_loadedAssetBundles.TryGetValue(assetBundleName, out assetBundleCache))
		{
			Debug.Log("Loading assetBundle, url: " + url);
			using (var www = new WWW(url))
			{
				yield return www;
				if (www.error != null)
				{
					Debug.LogError("WWW download: " + www.error);
					// The exception ends the coroutine before anything is stored in the table.
					throw new Exception("WWW download: " + www.error);
				}
				
				assetBundleCache = new AssetBundleCache(www.assetBundle);
				_loadedAssetBundles.Add(assetBundleName, assetBundleCache);
			}
		}
		else
		{
			Debug.Log("Returning cached assetBundle, url: " + url);
		}

		yield return assetBundleCache;
	}
	
	public static void UnloadStreamingAssetBundle(string variant, string assetBundleName, bool unloadAllLoadedObjects, bool clearCache)
	{
		AssetBundleCache assetBundleCache;
		var url = buildPlatformUrl(assetBundleName, variant);
		// The variant only shapes the logged URL, and the lookup is by bundle name.
		if (_loadedAssetBundles.TryGetValue(assetBundleName, out assetBundleCache))
		{
			Debug.Log("Unloading assetBundle, url: " + url);
			assetBundleCache.UnloadAssetBundle(unloadAllLoadedObjects, clearCache);
			_loadedAssetBundles.Remove(assetBundleName);
		}
		else
		{
			Debug.LogError("Cannot unload assetBundle! No assetBundle found, url: " + url);
		}
	}

	private static string buildPlatformUrl(string bundleName, string variant)
	{
		var assetFolder = Application.streamingAssetsPath + "/" + bundleName;
		
		if (!string.IsNullOrEmpty(variant))
		{
			assetFolder += "." + variant;
		}
		
		if (Application.platform != RuntimePlatform.Android)
		{
			assetFolder = "file://" + assetFolder;
		}
		
		return assetFolder;
	}

	/// <summary>
	/// Gets the asset of given type with given name
	/// </summary>
	/// <param name="assetName">The name of the asset as defined in the asset mapping</param>
	/// <typeparam name="T"></typeparam>
	/// <returns></returns>
	public static T GetAsset<T>(string assetName) where T : Object
	{
		string assetBundleName;
		if (!Res.assetMapping.TryGetValue(assetName, out assetBundleName))
		{
			Debug.LogWarning("Unknown assetName: " + assetName);
			return null;
		}

		var assetBundleCache = GetStreamingAssetBundleCache(assetBundleName);
		// A null here means the bundle was never loaded or has since been unloaded.
		if (assetBundleCache == null)
		{	
			Debug.LogWarning("Could not get '" + assetName + "'! AssetBundle '" + assetBundleName + "' is not loaded! Please load AssetBundle with Assets.LoadAssetBundle()");
			return null;
		}
		
		return assetBundleCache.GetAsset<T>(assetName);
	}

	public static AssetBundleCache GetStreamingAssetBundleCache(string assetBundleName)
	{
		AssetBundleCache assetBundle;
		if (!_loadedAssetBundles.TryGetValue(assetBundleName, out assetBundle))
		{
			return null;
		}

		return assetBundle;
	}

	public static T Instantiate<T>(string assetName) where T : Object
	{
		return Clone(GetAsset<T>(assetName));
	}

	public static T Clone<T>(T obj) where T : Object
	{
		return Object.Instantiate(obj) as T;
	}

	public static void Destroy (Object obj)
	{
		Object.Destroy(obj);
	}

	public static void Destroy (Object obj, float t)
	{
		Object.Destroy(obj, t);
	}

}
