// Stands in for the maker's shared library LanroNix.Utilities: JSON.JsonDecode, which turns JSON
// text into Hashtable (objects), ArrayList (arrays), double (numbers), string, bool or null.
// Parsing is handed on to Newtonsoft.Json.
using System.Collections;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LanroNix.Utilities
{
	/// <summary>
	/// Decodes one JSON value and keeps date-like strings as text. Null input, malformed text or
	/// anything after the first value gives null and sets success to false.
	/// </summary>
	public static class JSON
	{
		public static object JsonDecode(string json, out bool success)
		{
			success = false;
			if (json == null)
			{
				return null;
			}
			try
			{
				using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
				{
					JToken token = JToken.ReadFrom(reader);
					if (reader.Read())
					{
						return null;
					}
					success = true;
					return ToValue(token);
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		private static object ToValue(JToken token)
		{
			switch (token.Type)
			{
				case JTokenType.Object:
					var table = new Hashtable();
					foreach (JProperty property in ((JObject)token).Properties())
					{
						table[property.Name] = ToValue(property.Value);
					}
					return table;
				case JTokenType.Array:
					var list = new ArrayList();
					foreach (JToken item in (JArray)token)
					{
						list.Add(ToValue(item));
					}
					return list;
				case JTokenType.Integer:
				case JTokenType.Float:
					return System.Convert.ToDouble(((JValue)token).Value, CultureInfo.InvariantCulture);
				case JTokenType.Boolean:
					return (bool)token;
				case JTokenType.Null:
				case JTokenType.Undefined:
					return null;
				default:
					return (string)token;
			}
		}
	}
}
