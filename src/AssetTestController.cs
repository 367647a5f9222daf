/*
 * Test behaviour that, on start, initialises the main-thread dispatcher and loads the "coregame"
 * and "common" streaming asset bundles for "hd" as a promise. It then logs either the number of
 * loaded bundle caches or the error.
 */
using System;
using UnityEngine;

public class AssetTestController : MonoBehaviour
{

    void Start ()
    {
        Promises.MainThreadDispatcher.Init();
        var tags = new[] { "coregame", "common" };
        var promise =  Assets.LoadStreamingAssetBundlesAsync("hd",tags);
        promise.OnFulfilled += OnAssetsLoaded;
        promise.OnFailed += OnAssetsError;
    }

    void OnAssetsLoaded(AssetBundleCache[] abcs)
    {
        Debug.Log("OnAssetsLoaded " + abcs.Length);
    }

    void OnAssetsError(Exception error)
    {
        Debug.Log("onAssetsError: " + error);
    }
}
