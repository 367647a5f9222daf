// Stand-in for the maker SDK's Alsanor.Services.ErrorAnalytics: breadcrumbs, objects to attach and
// the user's ids are kept in memory; a warning or error logged through Log becomes a report (with
// the breadcrumbs and the registered objects as JSON) that is written to the SDK log. Nothing is
// sent anywhere.
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using SdkLog = Dradeto.Alsanor.SDK.Logging.Log;
using SeverityId = Dradeto.Alsanor.SDK.Logging.SeverityId;

namespace Alsanor.Services.ErrorAnalytics
{
	public static class ErrorAnalytics
	{
		static readonly Queue<string> _breadcrumbs = new Queue<string>();
		static readonly Dictionary<string, object> _objectsToSerialize = new Dictionary<string, object>();
		static int _maxBreadcrumbs = int.MaxValue;
		static string _environmentId;
		static string _deviceId;
		static string _userId;

		// Nothing leaves this machine, so sendReports changes nothing here.
		public static void Init(string environmentId, int maxBreadcrumbs, bool sendReports)
		{
			_environmentId = environmentId;
			_maxBreadcrumbs = maxBreadcrumbs;
			TrimBreadcrumbs();
		}

		public static void AddBreadcrumb(string breadcrumb)
		{
			_breadcrumbs.Enqueue(breadcrumb);
			TrimBreadcrumbs();
			SdkLog.Write(SeverityId.Debug, "ErrorAnalytics", "breadcrumb: " + breadcrumb);
		}

		public static void RegisterObjectToSerialize(string key, object value)
		{
			_objectsToSerialize[key] = value;
		}

		public static void UnregisterObjectToSerialize(string key)
		{
			_objectsToSerialize.Remove(key);
		}

		public static void UpdateSbsInfo(string deviceId, string userId)
		{
			_deviceId = deviceId;
			_userId = userId;
		}

		static void TrimBreadcrumbs()
		{
			while (_breadcrumbs.Count > _maxBreadcrumbs)
				_breadcrumbs.Dequeue();
		}

		internal static void Report(string severity, string title, string message, Dictionary<string, object> info)
		{
			var report = new StringBuilder();
			report.Append(severity).Append(" [").Append(_environmentId).Append(" device ").Append(_deviceId)
				.Append(" user ").Append(_userId).Append("] ").Append(title);
			if (message != null)
				report.Append(": ").Append(message);
			if (info != null)
				report.Append("\n  info: ").Append(ToJson(info));
			foreach (var entry in _objectsToSerialize)
				report.Append("\n  ").Append(entry.Key).Append(": ").Append(ToJson(entry.Value));
			report.Append("\n  breadcrumbs: ").Append(string.Join(" | ", _breadcrumbs));
			SdkLog.Write(SeverityId.Debug, "ErrorAnalytics", "report: " + report);
		}

		static string ToJson(object value)
		{
			try
			{
				return JsonConvert.SerializeObject(value, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
			}
			catch (Exception e)
			{
				return "(" + value + ", not serializable: " + e.Message + ")";
			}
		}
	}

	// Error reports: each line also goes to Unity's log at its level.
	public static class Log
	{
		public static void Debug(string message)
		{
			UnityEngine.Debug.Log(message);
		}

		public static void Warning(string message)
		{
			Warning(message, null);
		}

		public static void Warning(Exception error)
		{
			Warning(error.GetType().Name, error.ToString());
		}

		public static void Warning(string title, string message, Dictionary<string, object> info = null)
		{
			UnityEngine.Debug.LogWarning(message == null ? title : title + ": " + message);
			ErrorAnalytics.Report("warning", title, message, info);
		}

		public static void Error(string message)
		{
			Error(message, null);
		}

		public static void Error(string title, string message, Dictionary<string, object> info = null)
		{
			UnityEngine.Debug.LogError(message == null ? title : title + ": " + message);
			ErrorAnalytics.Report("error", title, message, info);
		}
	}
}
