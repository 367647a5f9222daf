/*
 * Survives scene loads and, whenever the app resumes, either reports app activation to an already
 * initialised Facebook SDK or initialises the SDK first.
 */
using UnityEngine;

public class InitFacebook : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(this);
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
        {
            NLog.Log.Info("(Re-)Init Facebook with App id: " + BundleInfo.facebookAppId);
            if (Facebook.Unity.FB.IsInitialized) {
                Facebook.Unity.FB.ActivateApp();
            }
            else
            {
                // ActivateApp runs in the init callback, so activation happens only after
                // initialisation completes.
                Facebook.Unity.FB.Init(BundleInfo.facebookAppId, true, true, true, false, true, null, "en_US", null, () => { Facebook.Unity.FB.ActivateApp(); });
            }
        }
    }
}
