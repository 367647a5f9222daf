// Stand-in for the maker SDK's Alsanor.Services.ConfigService: configs come from the bundled files
// <streaming assets>/Configs/<name>.json, read and parsed when asked for. There is no backend, so
// a fetch never finds newer configs.
using System;
using System.IO;
using Newtonsoft.Json.Linq;
using Promises;
using UnityEngine;
using SdkLog = Dradeto.Alsanor.SDK.Logging.Log;
using SeverityId = Dradeto.Alsanor.SDK.Logging.SeverityId;

namespace Alsanor.Services.ConfigService
{
	public class SbsConfigLoader
	{
		public class FetchResult
		{
			public FetchResult(int updatedConfigs)
			{
				this.updatedConfigs = updatedConfigs;
			}

			public readonly int updatedConfigs;

			public override string ToString()
			{
				return updatedConfigs + " configs updated";
			}
		}

		// Throws when the config is missing or is not JSON.
		internal JToken LoadBundled(string name)
		{
			return JToken.Parse(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Configs", name + ".json")));
		}
	}

	public class SbsConfigService
	{
		readonly SbsConfigLoader _loader = new SbsConfigLoader();
		readonly string _configVersion;
		bool _initialized;

		internal SbsConfigService(string configVersion)
		{
			_configVersion = configVersion;
		}

		// Remote configs never arrive here, so bundled configs are served either way.
		public bool BundledOnly { get; set; }

		// Bundled configs are trusted as they are, so the key checks nothing here.
		public void Init(string publicKey)
		{
			_initialized = true;
			SdkLog.Write(SeverityId.Debug, "ConfigService", "serving bundled configs for version " + _configVersion);
		}

		public JToken GetConfig(string name)
		{
			if (!_initialized)
				throw new InvalidOperationException("Config service used before Init");
			return _loader.LoadBundled(name);
		}

		// A fetch asks the backend, so it settles later, on the main thread's dispatcher.
		public Promise<SbsConfigLoader.FetchResult> FetchAsync()
		{
			var deferred = new Deferred<SbsConfigLoader.FetchResult>();
			deferred.action = () =>
			{
				if (!_initialized)
					throw new InvalidOperationException("Config service used before Init");
				return new SbsConfigLoader.FetchResult(0);
			};
			return deferred.RunAsync();
		}
	}
}
