/*
 * Derives a game config version string from an app version; the string and parameterless overloads
 * both funnel into the Version overload.
 */
using System;

public class ConfigVersion {

	public static string GetConfigVersion (Version version) {
		// Build is set to zero and revision dropped, so ToString gives three parts.
		Version GameConfigVersion = new Version (version.Major, version.Minor, 0);
		return GameConfigVersion.ToString ();
	}

	public static string GetConfigVersion (string version) {
		Version convertedVersion = new Version (version);
		return GetConfigVersion (convertedVersion);
	}

	public static string GetConfigVersion () {
		return GetConfigVersion (BundleInfo.version);
	}
}
