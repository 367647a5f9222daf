// Stand-in for Unity's UnityEngine.Material and Shader. Nothing is drawn: a material keeps the
// properties set on it by property id, and Shader keeps the global properties and the name-to-id
// table. Shader.Find gives a blank shader with the requested name, as missing art is here.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, int> _ids = new Dictionary<string, int>();
		static readonly Dictionary<int, object> _globals = new Dictionary<int, object>();

		public static Shader Find(string name) { return new Shader { name = name }; }

		public static int PropertyToID(string name)
		{
			int id;
			if (!_ids.TryGetValue(name, out id))
				_ids[name] = id = _ids.Count + 1;
			return id;
		}

		public static void SetGlobalColor(string name, Color value) { _globals[PropertyToID(name)] = value; }
		public static void SetGlobalVector(int nameID, Vector4 value) { _globals[nameID] = value; }
	}

	public class Material : Object
	{
		readonly Dictionary<int, object> _properties;

		public Material() { _properties = new Dictionary<int, object>(); }

		public Material(Material source)
		{
			_properties = new Dictionary<int, object>(source._properties);
			name = source.name;
		}

		public float GetFloat(string name)
		{
			object value;
			return _properties.TryGetValue(Shader.PropertyToID(name), out value) ? (float)value : 0f;
		}

		public void SetFloat(string name, float value) { _properties[Shader.PropertyToID(name)] = value; }
		public void SetColor(string name, Color value) { _properties[Shader.PropertyToID(name)] = value; }
		public void SetTexture(string name, Texture value) { _properties[Shader.PropertyToID(name)] = value; }
	}
}
