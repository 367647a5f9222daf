// Stand-in for the maker SDK's backend front Alsanor.Services.SBS (with its Authentication and
// NativeSharing), Alsanor.Services.Authentication.UserContext and
// Alsanor.Services.DeviceSDK.Bundle. There is no backend here: sign-in always ends signed out,
// the key-value store keeps its buckets on disk, and sharing only logs what would be shared.
using System;
using Alsanor.Services.Authentication;
using Alsanor.Services.ConfigService;
using Alsanor.Services.Identity;
using Alsanor.Services.KeyValueStore;
using Promises;
using SdkLog = Dradeto.Alsanor.SDK.Logging.Log;
using SeverityId = Dradeto.Alsanor.SDK.Logging.SeverityId;

namespace Alsanor.Services
{
	public static class SBS
	{
		static SbsConfigService _configService;
		static SbsKeyValueStore _keyValueStore;

		// This stand-in works offline whatever allowOffline says.
		public static void Init(string environmentId, bool allowOffline, string configVersion)
		{
			_configService = new SbsConfigService(configVersion);
			SdkLog.Write(SeverityId.Debug, "SBS", "initialized for environment " + environmentId + ", no backend");
		}

		public static SbsConfigService GetConfigService()
		{
			if (_configService == null)
				throw new InvalidOperationException("SBS.Init has not been called");
			return _configService;
		}

		public static SbsKeyValueStore KeyValueStore
		{
			get { return _keyValueStore ?? (_keyValueStore = new SbsKeyValueStore()); }
		}

		public static SbsIdentityIntegration IdentityServiceIntegration
		{
			get { return new SbsIdentityIntegration(); }
		}

		public static class Authentication
		{
			static readonly UserContext _signedOut = new UserContext(null, null);

			// Without a backend every attempt ends not authenticated.
			public static Promise<bool> AuthenticateAsync(int timeoutSeconds)
			{
				SdkLog.Write(SeverityId.Debug, "SBS", "authentication: no backend, staying signed out");
				var deferred = new Deferred<bool>();
				deferred.Fulfill(false);
				return deferred.promise;
			}

			public static UserContext GetUserContext()
			{
				return _signedOut;
			}
		}

		public static class NativeSharing
		{
			public static void ShareText(string text, string title)
			{
				UnityEngine.Debug.Log("[NativeSharing] " + title + ": " + text);
			}
		}
	}
}

namespace Alsanor.Services.Authentication
{
	// The ids are null while signed out.
	public class UserContext
	{
		public UserContext(string deviceId, string userId)
		{
			device_id = deviceId;
			user_id = userId;
		}

		public readonly string device_id;
		public readonly string user_id;
	}
}

namespace Alsanor.Services.DeviceSDK
{
	public static class Bundle
	{
		public static void Init()
		{
			SdkLog.Write(SeverityId.Debug, "DeviceSDK", "bundle initialized");
		}
	}
}
