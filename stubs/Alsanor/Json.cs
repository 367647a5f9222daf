// Stand-in for the maker SDK's Alsanor.Foundation.Json: JSON reading and writing done by
// Newtonsoft.Json, leaving out members marked with this namespace's JsonIgnore.
using System;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Alsanor.Foundation.Json
{
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class JsonIgnoreAttribute : Attribute
	{
	}

	public static class JSON
	{
		class IgnoringResolver : DefaultContractResolver
		{
			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				var property = base.CreateProperty(member, memberSerialization);
				if (member.IsDefined(typeof(JsonIgnoreAttribute), true))
					property.Ignored = true;
				return property;
			}
		}

		static readonly IContractResolver _resolver = new IgnoringResolver();

		public static T Deserialize<T>(string json)
		{
			return JsonConvert.DeserializeObject<T>(json, new JsonSerializerSettings { ContractResolver = _resolver });
		}

		public static string Serialize(object value, bool pretty, int indentSize, char indentChar)
		{
			var writer = new System.IO.StringWriter();
			using (var json = new JsonTextWriter(writer))
			{
				json.Formatting = pretty ? Formatting.Indented : Formatting.None;
				json.Indentation = indentSize;
				json.IndentChar = indentChar;
				JsonSerializer.Create(new JsonSerializerSettings { ContractResolver = _resolver }).Serialize(json, value);
			}
			return writer.ToString();
		}
	}
}
