// Stand-in for the maker SDK's Dradeto.Alsanor.SDK.Logging: the SDK's own log, which the other
// SDK stand-ins write to. A line below MinSeverity is dropped; the rest go to Unity's Debug log.
namespace Dradeto.Alsanor.SDK.Logging
{
	public enum SeverityId
	{
		Debug,
		Warning
	}

	public static class Log
	{
		public static SeverityId MinSeverity { get; set; }

		internal static void Write(SeverityId severity, string source, string message)
		{
			if (severity < MinSeverity)
				return;
			string line = "[" + source + "] " + message;
			if (severity == SeverityId.Debug)
				UnityEngine.Debug.Log(line);
			else
				UnityEngine.Debug.LogWarning(line);
		}
	}
}
