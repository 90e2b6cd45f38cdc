// Stands in for FullSerializer's JSON text reader and printers; the text work is done by
// Newtonsoft.Json.
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FullSerializer
{
    public static class fsJsonParser
    {
        public static fsData Parse(string input)
        {
            using (var reader = new JsonTextReader(new System.IO.StringReader(input)) { DateParseHandling = DateParseHandling.None })
            {
                return FromToken(JToken.ReadFrom(reader));
            }
        }

        private static fsData FromToken(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    var dict = new Dictionary<string, fsData>();
                    foreach (var property in ((JObject)token).Properties()) dict[property.Name] = FromToken(property.Value);
                    return new fsData(dict);
                case JTokenType.Array:
                    var list = new List<fsData>();
                    foreach (var item in (JArray)token) list.Add(FromToken(item));
                    return new fsData(list);
                case JTokenType.Integer: return new fsData(token.Value<long>());
                case JTokenType.Float: return new fsData(token.Value<double>());
                case JTokenType.Boolean: return new fsData(token.Value<bool>());
                case JTokenType.Null:
                case JTokenType.Undefined: return new fsData();
                default: return new fsData(token.ToString());
            }
        }
    }

    public static class fsJsonPrinter
    {
        public static string CompressedJson(fsData data)
        {
            return ToToken(data).ToString(Formatting.None);
        }

        public static string PrettyJson(fsData data)
        {
            return ToToken(data).ToString(Formatting.Indented);
        }

        private static JToken ToToken(fsData data)
        {
            if (data == null || data.IsNull) return JValue.CreateNull();
            if (data.IsDictionary)
            {
                var obj = new JObject();
                foreach (var pair in data.AsDictionary) obj[pair.Key] = ToToken(pair.Value);
                return obj;
            }
            if (data.IsList)
            {
                var array = new JArray();
                foreach (var item in data.AsList) array.Add(ToToken(item));
                return array;
            }
            return new JValue(data.RawValue);
        }
    }
}
