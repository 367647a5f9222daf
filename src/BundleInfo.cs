/*
 * Holds build-wide settings as mutable static fields: release environment names, the app version
 * and Android version code, service identifiers and keys, and a flag about using only bundled
 * configs.
 */
using System;
using Tracking = Alsanor.Tracking.Parameters;

public static class BundleInfo {

	public static string environment = "Android-Release";

	public static Tracking.Environment trackingEnvironment = Tracking.Environment.Release;
	/// <summary>
	/// GetConfigVersion() reads this; only Major and Minor survive there, so 1.20.4 gives "1.20.0".
	/// </summary>
	public static Version version = new Version (1, 20, 4);
	public static int androidBundleVersionCode = 1200421;

	public static string sbsEnvironmentId = "YOUR_SBS_ENVIRONMENT_ID";
	public static string sbsPublicKey = "YOUR_SBS_PUBLIC_KEY";
	public static string sbsTrackingHostId = "t.tracking.example/w/";
	public static bool bundledConfigsOnly = false;

	public static string googleAnalyticsTrackingId = "YOUR_GOOGLE_ANALYTICS_TRACKING_ID";
	public static string googlePlayLicenseKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";


	public static string facebookAppId = "YOUR_FACEBOOK_APP_ID";

}
