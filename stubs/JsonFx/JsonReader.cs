// Stand-in for the JsonFx.Json library (not its code): JsonReader.Deserialize<T> hands the text
// on to Newtonsoft.Json, which fills public fields and reads enums by name or by number.
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace JsonFx.Json
{
	public class JsonReader
	{
		static readonly JsonSerializerSettings settings = new JsonSerializerSettings
		{
			ObjectCreationHandling = ObjectCreationHandling.Replace,
			Converters = { new StringEnumConverter() }
		};

		public static T Deserialize<T>(string value)
		{
			return JsonConvert.DeserializeObject<T>(value, settings);
		}
	}
}
