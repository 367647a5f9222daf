// Stand-in for the Facebook SDK's Facebook.Unity.FB: Init initializes locally and reports
// completion; app activations are only logged. Nothing leaves the machine and no one is logged in.
namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);

	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		public static void Init(string appId, bool cookie, bool logging, bool status, bool xfbml, bool frictionlessRequests,
			string authResponse, string javascriptSDKLocale, HideUnityDelegate onHideUnity, InitDelegate onInitComplete)
		{
			NLog.Log.Debug("Facebook initialized for app " + appId);
			IsInitialized = true;
			if (onInitComplete != null)
				onInitComplete();
		}

		public static void ActivateApp()
		{
			NLog.Log.Debug("Facebook app activation recorded");
		}
	}
}
