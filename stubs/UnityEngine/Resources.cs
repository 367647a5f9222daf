// Stand-in for Unity's UnityEngine.Resources, TextAsset and ScriptableObject. Resources.Load reads
// <projectRoot>/Assets/Resources/<path> with one of these files:
//   <path>.prefab   a prefab: lines "objectPath: TypeA, TypeB" ("." is the root; "a/b" a child of
//                   child a; types by simple or full class name; '#' starts a comment), and animation
//                   events "objectPath @State: MethodA, MethodB": when the object's Animator enters
//                   State (by Play or a trigger of that name, or, for a state written "@State*", its
//                   default, whenever the object is enabled) it sends the methods to the object's
//                   behaviours on the next frame (the Animator is added if the line names none),
//                   and field values "objectPath TypeA = {json}" for that component (a reference
//                   given as null stays None, as the editor allows). Loading builds
//                   an inactive template outside any scene, with blank serialized fields filled
//                   (an array of components or GameObjects gets the children of the object named
//                   after the field); Instantiate gives active clones.
//   <path>.asset    a ScriptableObject: first line its type name, then optionally a JSON object with
//                   values for its public fields; blank serialized fields are filled.
//   <path>.txt/.json/.properties/.bytes or no extension   a TextAsset.
// Other asset types (Sprite, Material, AudioClip, ...) have no files: they load as blank placeholders
// named after the path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] _bytes;

		public TextAsset() { _bytes = new byte[0]; }
		internal TextAsset(byte[] bytes, string name) { _bytes = bytes; this.name = name; }

		public string text { get { return Encoding.UTF8.GetString(_bytes); } }
		public override string ToString() { return text; }
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
	}

	public static class Resources
	{
		static readonly string[] _textExtensions = { ".txt", ".json", ".properties", ".bytes", "" };
		static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();
		static Dictionary<string, Type> _typesByName;

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type type)
		{
			Object asset;
			if (!_loaded.TryGetValue(path, out asset) || asset == null)
			{
				asset = LoadFile(path);
				if (asset != null)
					_loaded[path] = asset;
			}
			if (asset is GameObject prefab && typeof(Component).IsAssignableFrom(type))
				return prefab.GetComponent(type);
			if (asset != null)
				return type.IsInstanceOfType(asset) ? asset : null;
			if (type == typeof(Object) || type == typeof(GameObject) || type == typeof(TextAsset) || typeof(Component).IsAssignableFrom(type) || typeof(ScriptableObject).IsAssignableFrom(type))
				return null;
			var key = path + "|" + type.FullName;
			if (!_loaded.TryGetValue(key, out asset) || asset == null)
				_loaded[key] = asset = Placeholder(type, Path.GetFileName(path));
			return asset;
		}

		static Object LoadFile(string path)
		{
			var file = Path.Combine(EngineLoop.projectRoot, "Assets", "Resources", path);
			var name = Path.GetFileName(path);
			if (File.Exists(file + ".prefab"))
				return BuildPrefab(name, File.ReadAllLines(file + ".prefab"));
			if (File.Exists(file + ".asset"))
				return BuildScriptableObject(name, File.ReadAllText(file + ".asset"));
			var textFile = _textExtensions.Select(ext => file + ext).FirstOrDefault(File.Exists);
			return textFile != null ? new TextAsset(File.ReadAllBytes(textFile), name) : null;
		}

		// A blank asset of an art type (no parameterless constructor: none).
		internal static Object Placeholder(Type type, string name)
		{
			if (type.IsAbstract || type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
				return null;
			var asset = (Object)Activator.CreateInstance(type, true);
			asset.name = name;
			return asset;
		}

		internal static GameObject BuildPrefab(string name, IEnumerable<string> lines)
		{
			EngineLoop.BeginBuild();
			try
			{
				var root = new GameObject(name) { _isPrefab = true, _activeSelf = false, _sceneHandle = 0 };
				var noneFields = new List<KeyValuePair<Component, string>>();
				foreach (var raw in lines)
				{
					var line = raw.Split('#')[0].Trim();
					if (line.Length == 0)
						continue;
					var equals = line.IndexOf('=');
					if (equals >= 0)
					{
						var left = line.Substring(0, equals).Trim();
						var space = left.LastIndexOf(' ');
						var owner = left.Substring(0, space).Trim() == "." ? root : Child(root, left.Substring(0, space).Trim());
						var type = TypeNamed(left.Substring(space + 1));
						var component = owner.GetComponent(type) ?? owner.AddComponent(type);
						JsonConvert.PopulateObject(line.Substring(equals + 1), component);
						noneFields.AddRange(Newtonsoft.Json.Linq.JObject.Parse(line.Substring(equals + 1)).Properties()
							.Where(p => p.Value.Type == Newtonsoft.Json.Linq.JTokenType.Null).Select(p => new KeyValuePair<Component, string>(component, p.Name)));
						continue;
					}
					var colon = line.IndexOf(':');
					var objectPath = (colon < 0 ? line : line.Substring(0, colon)).Trim();
					var at = objectPath.IndexOf('@');
					var state = at < 0 ? null : objectPath.Substring(at + 1).Trim();
					if (at >= 0)
						objectPath = objectPath.Substring(0, at).Trim();
					var target = objectPath == "." ? root : Child(root, objectPath);
					if (colon < 0)
						continue;
					foreach (var entry in line.Substring(colon + 1).Split(',').Select(t => t.Trim()).Where(t => t.Length > 0))
					{
						if (state == null)
							target.AddComponent(TypeNamed(entry));
						else
							(target.GetComponent<Animator>() ?? target.AddComponent<Animator>()).AddEvent(state.TrimEnd('*'), entry, state.EndsWith("*"));
					}
				}
				EngineLoop.FillBlankFields(root);
				foreach (var none in noneFields)
					none.Key.GetType().GetField(none.Value, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).SetValue(none.Key, null);
				return root;
			}
			finally
			{
				EngineLoop.EndBuild();
			}
		}

		static GameObject Child(GameObject root, string path)
		{
			var current = root.transform;
			foreach (var part in path.Split('/').Where(p => p.Length > 0))
			{
				var next = current.Find(part);
				if (next == null)
				{
					next = new GameObject(part).transform;
					next.SetParent(current, false);
				}
				current = next;
			}
			return current.gameObject;
		}

		internal static ScriptableObject BuildScriptableObject(string name, string text)
		{
			var lines = text.Split('\n').Where(l => !l.TrimStart().StartsWith("#")).ToArray();
			var typeLine = lines.First(l => l.Trim().Length > 0);
			var asset = ScriptableObject.CreateInstance(TypeNamed(typeLine.Trim()));
			asset.name = name;
			var json = string.Join("\n", lines.SkipWhile(l => l != typeLine).Skip(1)).Trim();
			if (json.Length > 0)
				JsonConvert.PopulateObject(json, asset);
			EngineLoop.FillBlankFields(asset);
			return asset;
		}

		// A type by full name, or by simple name among the loaded assemblies' types.
		internal static Type TypeNamed(string typeName)
		{
			if (_typesByName == null)
			{
				_typesByName = new Dictionary<string, Type>();
				foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type[] types;
					try { types = assembly.GetTypes(); }
					catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
					foreach (var t in types.Where(t => typeof(Object).IsAssignableFrom(t)))
					{
						_typesByName[t.FullName] = t;
						if (!_typesByName.ContainsKey(t.Name))
							_typesByName[t.Name] = t;
					}
				}
			}
			Type type;
			if (!_typesByName.TryGetValue(typeName, out type))
				throw new ArgumentException("No engine object type named " + typeName);
			return type;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }

		internal static void Clear()
		{
			_loaded.Clear();
			_typesByName = null;
		}
	}
}
