// Stand-in for Unity's UnityEngine.AssetBundle and WWW. A bundle is a text file listing the asset
// paths it holds, one per line (Assets/StreamingAssets/<name>.hd); loading an asset gives a blank
// placeholder of the requested type named after the asset (a GameObject is an inactive template that
// Instantiate clones). A line "path: TypeA, TypeB" gives a prefab asset's root those components, as
// a prefab's "." line does, and the indented lines after it are further lines of that prefab (see
// Resources); for a ScriptableObject asset, "path: Type" and indented lines holding a JSON object
// give it that type and those field values. WWW reads file:// URLs and hands the time server's ping
// to its stand-in (stubs/TimeServer); any other URL fails with "no network".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		readonly List<string> _assetNames = new List<string>();
		readonly Dictionary<string, List<string>> _prefabLines = new Dictionary<string, List<string>>();
		readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();

		AssetBundle(string name, string listing)
		{
			this.name = name;
			foreach (var line in listing.Split('\n').Select(l => l.TrimEnd()).Where(l => l.Trim().Length > 0 && !l.Trim().StartsWith("#")))
			{
				if (char.IsWhiteSpace(line[0]) && _assetNames.Count > 0)
				{
					_prefabLines[_assetNames.Last()].Add(line.Trim());
					continue;
				}
				var path = line.Split(':')[0].Trim().ToLowerInvariant();
				_assetNames.Add(path);
				_prefabLines[path] = line.Contains(':') ? new List<string> { "." + line.Substring(line.IndexOf(':')) } : new List<string>();
			}
		}

		public static AssetBundle LoadFromFile(string path)
		{
			return File.Exists(path) ? new AssetBundle(Path.GetFileName(path), File.ReadAllText(path)) : null;
		}

		public string[] GetAllAssetNames() { return _assetNames.ToArray(); }

		// As in Unity, an asset is found by its path or by its file name, in any case.
		string Find(string assetName)
		{
			var wanted = assetName.ToLowerInvariant();
			return _assetNames.FirstOrDefault(a => a == wanted || Path.GetFileNameWithoutExtension(a) == wanted || Path.GetFileName(a) == wanted);
		}

		public bool Contains(string assetName) { return Find(assetName) != null; }

		public T LoadAsset<T>(string assetName) where T : Object { return (T)LoadAsset(assetName, typeof(T)); }

		public Object LoadAsset(string assetName, Type type)
		{
			var path = Find(assetName);
			if (path == null)
				return null;
			var key = path + "|" + type.FullName;
			Object asset;
			if (!_loaded.TryGetValue(key, out asset) || asset == null)
			{
				var name = Path.GetFileNameWithoutExtension(path);
				if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
				{
					var lines = _prefabLines[path].ToList();
					if (typeof(Component).IsAssignableFrom(type) && !lines.Where(l => l.StartsWith(".:")).SelectMany(l => l.Substring(2).Split(',')).Any(t => t.Trim() == type.Name || t.Trim() == type.FullName))
						lines.Add(".: " + type.FullName);
					var prefab = Resources.BuildPrefab(name, lines);
					asset = type == typeof(GameObject) ? (Object)prefab : prefab.GetComponent(type);
				}
				else if (typeof(ScriptableObject).IsAssignableFrom(type) && _prefabLines[path].Count > 0)
					asset = Resources.BuildScriptableObject(name, _prefabLines[path][0].Substring(2) + "\n" + string.Join("\n", _prefabLines[path].Skip(1)));
				else
					asset = Resources.Placeholder(type, name);
				_loaded[key] = asset;
			}
			return asset;
		}

		public T[] LoadAssetWithSubAssets<T>(string assetName) where T : Object
		{
			var asset = LoadAsset<T>(assetName);
			return asset != null ? new[] { asset } : new T[0];
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects)
				foreach (var asset in _loaded.Values.Where(a => a != null))
					DestroyImmediate(asset is Component c ? c.gameObject : asset);
			_loaded.Clear();
			DestroyImmediate(this);
		}
	}

	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly byte[] _bytes;
		readonly string _path;
		AssetBundle _assetBundle;

		public WWW(string url)
		{
			this.url = url;
			responseHeaders = new Dictionary<string, string>();
			if (url.StartsWith("file://"))
			{
				_path = url.Substring("file://".Length);
				if (File.Exists(_path))
					_bytes = File.ReadAllBytes(_path);
				else
					error = "Couldn't open file " + _path;
			}
			else if (url == TimeServer.Server.PingUrl)
				responseHeaders = TimeServer.Server.Ping();
			else
				error = "no network";
		}

		public string url { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return true; } }
		public Dictionary<string, string> responseHeaders { get; private set; }
		public override bool keepWaiting { get { return false; } }

		public AssetBundle assetBundle
		{
			get
			{
				if (_assetBundle == null && _bytes != null)
					_assetBundle = AssetBundle.LoadFromFile(_path);
				return _assetBundle;
			}
		}

		public void Dispose() { }
	}
}
