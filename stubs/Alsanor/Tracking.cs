// Stand-in for the maker SDK's tracking (Alsanor.Tracking, .Calls, .Parameters): each call gets the
// parameter providers' values, is kept in memory and is written to the SDK log at debug level;
// nothing is sent. The round tracker keeps its round data in a file under the path it is given,
// and the lifecycle dispatcher turns the app's pause, resume and quit into session end and start.
using System.Collections.Generic;
using System.IO;
using Alsanor.Tracking.Parameters;
using Newtonsoft.Json;
using UnityEngine;
using SdkLog = Dradeto.Alsanor.SDK.Logging.Log;
using SeverityId = Dradeto.Alsanor.SDK.Logging.SeverityId;

namespace Alsanor.Tracking.Parameters
{
	public enum Environment
	{
		Release
	}

	public interface IParameterProvider
	{
		void AddParametersTo(Dictionary<string, object> data);
	}
}

namespace Alsanor.Tracking.Calls
{
	public static class Funnel
	{
		public static void Step(uint stepId, string stepName)
		{
			Tracking.Track("funnel", new Dictionary<string, object> { { "fid", stepId }, { "fstep", stepName } });
		}
	}
}

namespace Alsanor.Tracking
{
	public static class Tracking
	{
		static readonly List<IParameterProvider> _providers = new List<IParameterProvider>();
		static readonly List<KeyValuePair<string, Dictionary<string, object>>> _calls = new List<KeyValuePair<string, Dictionary<string, object>>>();
		static string _hostName;

		public static Parameters.Environment Environment { get; set; }
		public static bool Cheater { get; set; }
		public static string sbsUserId { get; set; }
		public static System.Action<Dictionary<string, object>> onSessionEnd { get; set; }
		public static string persistentDataPath { get { return Application.persistentDataPath; } }
		public static readonly RoundTracker roundTracker = new RoundTracker();
		public static readonly SessionTracker sessionTracker = new SessionTracker();

		// The calls tracked so far, oldest first, with the parameters they were sent with.
		public static IList<KeyValuePair<string, Dictionary<string, object>>> calls { get { return _calls.AsReadOnly(); } }

		public static void Init(string hostName)
		{
			_hostName = hostName;
			sessionTracker.Start();
		}

		public static void AddParameterProvider(IParameterProvider provider)
		{
			_providers.Add(provider);
		}

		public static void Track(string callName, Dictionary<string, object> data)
		{
			var call = new Dictionary<string, object>(data);
			foreach (var provider in _providers)
				provider.AddParametersTo(call);
			call["env"] = Environment.ToString();
			call["uid"] = sbsUserId;
			if (Cheater)
				call["cheater"] = true;
			_calls.Add(new KeyValuePair<string, Dictionary<string, object>>(callName, call));
			SdkLog.Write(SeverityId.Debug, "Tracking", _hostName + " " + callName + " " + JsonConvert.SerializeObject(call));
		}

		internal static void EndSession()
		{
			var data = new Dictionary<string, object>();
			if (onSessionEnd != null)
				onSessionEnd(data);
			Track("session_end", data);
			sessionTracker.Start();
		}
	}

	public interface ISessionTrackerData
	{
	}

	public class SessionTracker
	{
		class SessionData : ISessionTrackerData
		{
		}

		ISessionTrackerData _current;

		internal void Start()
		{
			_current = new SessionData();
		}

		public ISessionTrackerData GetSessionTrackerData()
		{
			return _current;
		}
	}

	public class RoundPersistentData
	{
		public int lostRoundsInTotal;
	}

	public class RoundTracker
	{
		RoundPersistentData _data = new RoundPersistentData();
		string _file;

		// Reads the round data saved under the path by an earlier run.
		public void StartLifecycle(string path)
		{
			_file = Path.Combine(path, "RoundData.json");
			if (File.Exists(_file))
				_data = JsonConvert.DeserializeObject<RoundPersistentData>(File.ReadAllText(_file)) ?? new RoundPersistentData();
		}

		public object GetRoundData()
		{
			return _data;
		}

		public void TrackStartOfRound(int levelNumber, string levelId, Dictionary<string, object> data)
		{
			data["lvl"] = levelNumber;
			data["lid"] = levelId;
			Tracking.Track("round_start", data);
		}

		public void TrackEndOfRound(int levelNumber, string levelId, int score, string outcome, Dictionary<string, object> data)
		{
			data["lvl"] = levelNumber;
			data["lid"] = levelId;
			data["score"] = score;
			data["outcome"] = outcome;
			data["lost"] = _data.lostRoundsInTotal;
			Tracking.Track("round_end", data);
			if (_file != null)
			{
				Directory.CreateDirectory(Path.GetDirectoryName(_file));
				File.WriteAllText(_file, JsonConvert.SerializeObject(_data));
			}
		}
	}

	// Lives on its own object and hears the app's lifecycle from the engine.
	public class TrackingLifeCycleDispatcher : MonoBehaviour
	{
		void OnApplicationPause(bool paused)
		{
			if (paused)
				Tracking.EndSession();
		}

		void OnApplicationQuit()
		{
			Tracking.EndSession();
		}
	}
}
