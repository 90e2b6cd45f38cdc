using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace FastJsonSerializer {
  /// <summary>
  /// Reads a fast JSON type from text.
  /// </summary>
  public static class FastJsonDeserializer {
    public static T Deserialize<T>(string json) where T : class, IFastJsonDeserializable, new() {
      using (var reader = new JsonTextReader(new StringReader(json))) {
        return (T) new T().Deserialize(reader);
      }
    }

    /// <summary>
    /// Reads a JSON array of T. Items are added to existingValue when one is given, else to a new
    /// list; a JSON null gives null.
    /// </summary>
    public static List<T> DeserializeList<T>(string json, JsonConverters converters, List<T> existingValue)
      where T : class, IFastJsonDeserializable, new() {
      using (var reader = new JsonTextReader(new StringReader(json))) {
        reader.Read();
        if (reader.TokenType == JsonToken.Null) {
          return null;
        }
        ReaderUtil.EnsureToken(JsonToken.StartArray, reader);
        var list = existingValue ?? new List<T>();
        while (reader.Read() && reader.TokenType != JsonToken.EndArray) {
          if (reader.TokenType == JsonToken.Comment) {
            continue;
          }
          list.Add(reader.TokenType == JsonToken.Null ? null : (T) new T().Deserialize(reader, converters));
        }
        ReaderUtil.EnsureToken(JsonToken.EndArray, reader);
        return list;
      }
    }
  }
}
