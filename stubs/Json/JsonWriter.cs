// Stands in for JsonFx.Json (the JSON library the game was built with): its calls are handed on
// to Newtonsoft.Json. Only the members the game calls.
using Newtonsoft.Json;

namespace JsonFx.Json
{
	public class JsonWriter
	{
		/// <summary>
		/// JSON text of the object's public fields and properties.
		/// </summary>
		public static string Serialize(object value)
		{
			return JsonConvert.SerializeObject(value);
		}
	}
}
