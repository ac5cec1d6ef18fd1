// Stand-in for Facebook.MiniJSON.Json of the Facebook SDK for Unity, written for this project: handed on to Newtonsoft.Json; objects come back as Dictionary<string, object>, arrays as List<object>, numbers as long or double.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Facebook.MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null)
				return null;
			try
			{
				using (JsonTextReader reader = new JsonTextReader(new System.IO.StringReader(json)) { DateParseHandling = DateParseHandling.None })
				{
					return ToPlain(JToken.ReadFrom(reader));
				}
			}
			catch (JsonReaderException)
			{
				return null;
			}
		}

		public static string Serialize(object obj)
		{
			return JsonConvert.SerializeObject(obj);
		}

		static object ToPlain(JToken token)
		{
			switch (token.Type)
			{
				case JTokenType.Object:
					return ((JObject)token).Properties().ToDictionary(p => p.Name, p => ToPlain(p.Value));
				case JTokenType.Array:
					return token.Select(ToPlain).ToList();
				case JTokenType.Integer:
					return token.Value<long>();
				case JTokenType.Float:
					return token.Value<double>();
				case JTokenType.Boolean:
					return token.Value<bool>();
				case JTokenType.Null:
				case JTokenType.Undefined:
					return null;
				default:
					return token.ToString();
			}
		}
	}
}
