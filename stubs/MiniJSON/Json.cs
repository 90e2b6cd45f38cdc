// Stands in for MiniJSON (the small JSON reader/writer the game used), handing the work on to Newtonsoft.Json.
// Deserialize gives plain objects: Dictionary<string, object> for objects, List<object> for arrays,
// string, bool, null, int for integers that fit (long otherwise) and double for other numbers.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiniJSON
{
    public static class Json
    {
        /// <summary>Parses a JSON string; returns null when the text is not valid JSON.</summary>
        public static object Deserialize(string json)
        {
            if (json == null)
            {
                return null;
            }
            JToken token;
            try
            {
                token = JToken.Parse(json);
            }
            catch (JsonReaderException)
            {
                return null;
            }
            return ToPlain(token);
        }

        /// <summary>Writes dictionaries, lists, strings, numbers, booleans and null as JSON.</summary>
        public static string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        private static object ToPlain(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    return ((JObject)token).Properties().ToDictionary(p => p.Name, p => ToPlain(p.Value));
                case JTokenType.Array:
                    return token.Select(ToPlain).ToList();
                case JTokenType.Integer:
                    var value = ((JValue)token).Value;
                    if (value is System.Numerics.BigInteger)
                    {
                        return (double)(System.Numerics.BigInteger)value;
                    }
                    long l = System.Convert.ToInt64(value);
                    if (l >= int.MinValue && l <= int.MaxValue)
                    {
                        return (int)l;
                    }
                    return l;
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
