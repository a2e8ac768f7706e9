/*
 * Deserializes a JSON string into a T through Json.NET.
 */
namespace Obbelia.SystemProgram.Devices
{
	class AJson
	{
		public static T DeserializeObject<T>(string value)
		{
			return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(value);
		}
	}
}
