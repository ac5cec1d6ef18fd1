// Stands in for JsonFx.Json (the JSON library the game was built with): its calls are handed on
// to Newtonsoft.Json. Only the members the game calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace JsonFx.Json
{
	public class JsonReader
	{
		private readonly string input;

		public JsonReader(string input)
		{
			this.input = input;
		}

		public T Deserialize<T>()
		{
			return Deserialize<T>(input);
		}

		/// <summary>
		/// Fills the public fields and properties of a new T from the JSON text; into object or
		/// Dictionary&lt;string, object&gt;, objects come back as Dictionary&lt;string, object&gt;,
		/// arrays as object[], numbers as int, long or double.
		/// </summary>
		public static T Deserialize<T>(string input)
		{
			if (string.IsNullOrEmpty(input))
			{
				return default(T);
			}
			if (typeof(T) == typeof(object) || typeof(T) == typeof(Dictionary<string, object>))
			{
				using (JsonTextReader reader = new JsonTextReader(new System.IO.StringReader(input)) { DateParseHandling = DateParseHandling.None })
				{
					return (T)ToPlain(JToken.ReadFrom(reader));
				}
			}
			return JsonConvert.DeserializeObject<T>(input, Settings);
		}

		private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
		{
			ContractResolver = new PublicMembersResolver(),
			ObjectCreationHandling = ObjectCreationHandling.Replace,
		};

		/// <summary>
		/// Public properties are filled even when their setter is not public, as JsonFx does.
		/// </summary>
		private class PublicMembersResolver : DefaultContractResolver
		{
			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				JsonProperty property = base.CreateProperty(member, memberSerialization);
				PropertyInfo info = member as PropertyInfo;
				if (!property.Writable && info != null && info.GetSetMethod(true) != null)
				{
					property.Writable = true;
				}
				return property;
			}
		}

		private static object ToPlain(JToken token)
		{
			switch (token.Type)
			{
				case JTokenType.Object:
					return ((JObject)token).Properties().ToDictionary(p => p.Name, p => ToPlain(p.Value));
				case JTokenType.Array:
					return token.Select(ToPlain).ToArray();
				case JTokenType.Integer:
					long value = token.Value<long>();
					if (value >= int.MinValue && value <= int.MaxValue)
					{
						return (int)value;
					}
					return value;
				case JTokenType.Null:
				case JTokenType.Undefined:
					return null;
				default:
					return ((JValue)token).Value;
			}
		}
	}
}
