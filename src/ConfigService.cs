using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using NLog;
using Alsanor.Services.ConfigService;
using Alsanor.Services.ErrorAnalytics;
using Promises;

public static class ConfigService
{
    private static SbsConfigService _sbsConfigService;
    private static JsonConverter[] _converters;
    private static Promise<SbsConfigLoader.FetchResult> _fetchPromise;

    private static bool _initialized;

    /// <summary>
    /// Mapping Config names to Config types
    /// </summary>
    private static readonly Dictionary<string, Type> _configNameMapping = new Dictionary<string, Type>();

    /// <summary>
    /// Config mapping cache to use instead of fetching configs from files or SBS
    /// </summary>
    private static readonly Dictionary<System.Type, IConfig> _configCache = new Dictionary<System.Type, IConfig>();

    public static bool isInitialized
    {
        get
        {
            return _initialized;
        }
    }

    public static void Init()
    {
        ErrorAnalytics.AddBreadcrumb("Init config service");

        SetupSBSConfigService();
        RegisterConverters();
        RegisterConfigs();
        RefreshConfigCache();

        _initialized = true;
    }

    /// <summary>
    /// Fetches the configs from SBS if they haven't been fetched yet
    /// </summary>
    public static void FetchConfigsAsync()
    {
        if (_fetchPromise == null)
        {
            _fetchPromise = _sbsConfigService.FetchAsync();
            _fetchPromise.OnFulfilled += HandleFetchConfigsSuccess;
            _fetchPromise.OnFailed += HandleFetchConfigFail;
        }
    }

    /// <summary>
    /// Refreshes the memory-cached configurations
    /// </summary>
    public static void RefreshConfigCache()
    {
        foreach (var entry in _configNameMapping)
        {
            string configName = entry.Key;
            Type configType = entry.Value;
            _configCache[entry.Value] = (IConfig)GetConfig(configName, configType);
        }
    }

    private static void HandleFetchConfigFail(Exception error)
    {
        _fetchPromise = null;
        Alsanor.Services.ErrorAnalytics.Log.Warning(error);
    }

    private static void HandleFetchConfigsSuccess(SbsConfigLoader.FetchResult result)
    {
        _fetchPromise = null;
        NLog.Log.Info("Fetched configurations: " + result);
    }
    
    /// <summary>
    /// Gets a config from the memory cache.
    /// </summary>
    /// <returns>The config.</returns>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public static T GetConfig<T>() where T : IConfig
    {
        return (T)_configCache[typeof(T)];
    }

    /// <summary>
    /// Determines whether the config was registered or not
    /// </summary>
    /// <returns><c>true</c> if this instance has config the specified T; otherwise, <c>false</c>.</returns>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public static bool HasConfig<T>() where T : IConfig
    {
        return _configCache.ContainsKey(typeof(T));
    }

    /// <summary>
    /// Gets a config from SBS, with a given name and type.
    /// </summary>
    /// <returns>The config.</returns>
    /// <param name="configName">Config name.</param>
    /// <typeparam name="T">The type of the config.</typeparam>
    public static T GetUncachedConfig<T>(string configName) where T : IConfig
    {
        return (T)GetConfig(configName, typeof(T));
    }

    /// <summary>
    /// Gets the raw (i.e. JSON) string from SBS, with a given name.
    /// </summary>
    /// <returns>The config as string.</returns>
    /// <param name="configName">The config name.</param>
    public static string GetUncachedConfigJson(string configName)
    {
        string json;
        try
        {
            json = _sbsConfigService.GetConfig(configName).ToString();
        }
        catch (Exception)
        {
            //if the config cannot be found, then it's the wrong version
            //for fallback behaviour, a bundled-only service is initialized.
            
            Alsanor.Services.ErrorAnalytics.Log.Error(
                "InvalidConfigError",
                string.Format("Config-File {0} doesn't match with client version {1} or couldn't be found.", configName, BundleInfo.version)
            );

            _sbsConfigService.BundledOnly = true;
            _sbsConfigService.Init(BundleInfo.sbsPublicKey);
            json = _sbsConfigService.GetConfig(configName).ToString();
        }
        return json;
    }

    private static object GetConfig(string configName, System.Type type)
    {
        string json = GetUncachedConfigJson(configName);

        return DeserializeConfig(configName, json, type);
    }

    private static object DeserializeConfig(string configName, string json, System.Type type)
    {
        object deserializedConfig = null;
        var hasErrors = false;

        var settings = new JsonSerializerSettings()
        {
            Error = (sender, args) =>
            {
                hasErrors = true;
                LogErrorFromDeserialization(configName, args);
                args.ErrorContext.Handled = true;
            },
            Converters = _converters
        };

        deserializedConfig = JsonConvert.DeserializeObject(json, type, settings);

        return hasErrors ? null : deserializedConfig;
    }

    private static void LogErrorFromDeserialization(string configName, Newtonsoft.Json.Serialization.ErrorEventArgs args)
    {
        NLog.Log.Error("Config deserialization error in '" + configName + "': " + args.ErrorContext.Error.Message);

        Alsanor.Services.ErrorAnalytics.Log.Error(
            "Config deserialization error",
            args.ErrorContext.Error.Message,
            new Dictionary<string, object> { 
                {"configName",  configName},
                {"args", args},
                {"path", args.ErrorContext.Path},        
            }
        );

    }

    private static void SetupSBSConfigService()
    {
        _sbsConfigService = Alsanor.Services.SBS.GetConfigService();
        _sbsConfigService.BundledOnly = BundleInfo.bundledConfigsOnly;
        _sbsConfigService.Init(BundleInfo.sbsPublicKey);

        NLog.Log.Info(String.Format("Initialized SBS Configservice with BundledOnly={0} and version {1}.",
            _sbsConfigService.BundledOnly, ConfigVersion.GetConfigVersion()));
    }

    private static void RegisterConfigs()
    {
        RegisterConfig<GeneralConfig>("general");
        RegisterConfig<MetaGameConfig>("meta_game");
        RegisterConfig<HabitatConfig>("habitats");
        RegisterConfig<ShopConfig>("currency_shop");
        RegisterConfig<TutorialConfig>("tutorial");
        RegisterConfig<ScoreConfig>("score");
        RegisterConfig<FeaturesConfig>("features");
        RegisterConfig<TrackingConfig>("tracking");
        RegisterConfig<WorldUnlocksConfig>("world_unlocks");
        RegisterConfig<DailyWheelConfig>("daily_wheel");
    }

    private static void RegisterConverters()
    {
        var converters = new List<JsonConverter>();
        converters.Add(new WorldNodeConverter());

        _converters = converters.ToArray();
    }

    private static void RegisterConfig<T>(string configName) where T : IConfig
    {
        Type type = typeof(T);
        _configNameMapping.Add( configName,  type);
    }
}
