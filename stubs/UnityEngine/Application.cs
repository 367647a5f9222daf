// Stand-in for Unity's UnityEngine.Application, Screen, SleepTimeout, LayerMask, Social and the
// enums they use. This is a desktop player whose network reaches only the stand-in servers in
// process (see WWW): data paths come from EngineLoop.Setup.
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork = 2 }

	public enum SystemLanguage { English = 10, French = 14, German = 15, Italian = 21, Spanish = 34 }

	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;
		public static string persistentDataPath { get { return EngineLoop.persistentDataPath; } }
		public static string streamingAssetsPath { get { return Path.Combine(EngineLoop.projectRoot, "Assets", "StreamingAssets"); } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static string bundleIdentifier { get; } = "";

		public static bool CanStreamedLevelBeLoaded(string levelName) { return SceneManagement.SceneManager.HasBuilder(levelName); }

		// The last URL handed to the device's browser or store app, which this machine lacks.
		public static string openedURL { get; private set; }

		public static void OpenURL(string url)
		{
			openedURL = url;
			Debug.Log("Application.OpenURL: " + url);
		}

		public static void Quit()
		{
			if (EngineLoop.quitRequested)
				return;
			EngineLoop.SendApplicationQuit();
			PlayerPrefs.Save();
			EngineLoop.quitRequested = true;
		}
	}

	public static class Screen
	{
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public struct LayerMask
	{
		static readonly string[] _builtinLayers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		public static int NameToLayer(string layerName) { return System.Array.IndexOf(_builtinLayers, layerName); }
	}

	public static class Social
	{
		public static void ReportProgress(string achievementID, double progress, System.Action<bool> callback)
		{
			callback?.Invoke(false);
		}
	}
}
