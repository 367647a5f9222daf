// Stand-in for Unity's UnityEngine.PlayerPrefs: a key-value store kept in one JSON file
// (PlayerPrefs.json) in the persistent data folder, written on every change so it survives a restart.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> _values = new Dictionary<string, object>();

		static string FilePath { get { return Path.Combine(EngineLoop.persistentDataPath, "PlayerPrefs.json"); } }

		internal static void Reload()
		{
			_values = File.Exists(FilePath)
				? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, object>()
				: new Dictionary<string, object>();
		}

		static void Set(string key, object value)
		{
			_values[key] = value;
			// Each set writes the file at once, whereas Unity keeps changes in memory until Save
			// is called or the application quits normally.
			Save();
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static int GetInt(string key, int defaultValue)
		{
			object value;
			return _values.TryGetValue(key, out value) && (value is long || value is int) ? System.Convert.ToInt32(value) : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			object value;
			return _values.TryGetValue(key, out value) && value is string s ? s : defaultValue;
		}

		public static bool HasKey(string key) { return _values.ContainsKey(key); }

		public static void Save()
		{
			Directory.CreateDirectory(EngineLoop.persistentDataPath);
			File.WriteAllText(FilePath, JsonConvert.SerializeObject(_values, Formatting.Indented));
		}
	}
}
