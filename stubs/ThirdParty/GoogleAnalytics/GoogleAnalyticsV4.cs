// Stand-in for Google Analytics' GoogleAnalyticsV4 component: takes the tracking codes and bundle
// details and logs the screens it is given. Nothing is sent.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public string androidTrackingCode;
	public string IOSTrackingCode;
	public string otherTrackingCode;
	public string bundleIdentifier;
	public string bundleVersion;

	public void Initialize()
	{
		NLog.Log.Debug("Google Analytics tracking " + otherTrackingCode + " for " + bundleIdentifier + " " + bundleVersion);
	}

	public void LogScreen(string title)
	{
		NLog.Log.Debug("Google Analytics screen: " + title);
	}
}
