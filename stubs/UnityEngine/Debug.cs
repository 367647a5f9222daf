// Stand-in for Unity's UnityEngine.Debug: the Log family writes one line to standard output;
// drawing helpers draw nothing (there is no renderer).
using System;

namespace UnityEngine
{
	public enum LogType { Log }

	public static class Debug
	{
		static void Write(string level, object message)
		{
			Console.Out.WriteLine(level.Length == 0 ? Convert.ToString(message) : level + ": " + message);
			Console.Out.Flush();
		}

		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning", message); }
		public static void LogError(object message) { Write("Error", message); }
		public static void LogException(Exception exception) { Write("Exception", exception); }

		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
